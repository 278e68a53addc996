// Stand-in for the OpenClik banner component on the no-ads button: notes each banner request on the console and
// serves no ad.
using UnityEngine;

public class OpenClikControl : MonoBehaviour
{
	public void OpenClikBanner(bool show) { Debug.Log("OpenClik: banner (" + show + "): no ad served"); }
}
