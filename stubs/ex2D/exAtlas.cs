// Stand-in for ex2D's exAtlas (ex2D sprite plug-in): a sprite atlas asset; sprites refer to it with an element index.
public class exAtlas : UnityEngine.Object
{
}
