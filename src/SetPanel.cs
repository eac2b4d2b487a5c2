/*
 * In Awake, sets the panel's clip region to the full screen when the screen is taller than 640
 * pixels, and otherwise to a fixed 1136 by 640.
 */
using UnityEngine;

public class SetPanel : MonoBehaviour
{
    void Awake()
    {
        UIPanel mPanel = GetComponent<UIPanel>();
        if (Screen.height > 640)
        {
            mPanel.baseClipRegion = new Vector4(0f, 0f, Screen.width, Screen.height);
        
          
        }
        else
        {
            mPanel.baseClipRegion =new Vector4(0f, 0f, 1136, 640);
        }
    }
}
