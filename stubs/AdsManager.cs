// Stand-in for the game's ad layer: the flags the scripts raise to ask for an ad; no ad is ever shown.
using UnityEngine;

public class AdsManager : MonoBehaviour
{
	public static bool ShowInter, ShowCB, ShowUnity;
}
