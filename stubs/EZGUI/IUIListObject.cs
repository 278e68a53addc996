// Stand-in for EZGUI's IUIListObject: what a UIScrollList holds.
public interface IUIListObject
{
}
