/*
 * Basic or Complex mode, valued 0 and 1, marked Serializable.
 */
using System;

namespace UnityStandardAssets.ImageEffects
{
    [Serializable]
    public enum TweakMode34
    {
        Basic = 0,
        Complex = 1
    }
}
