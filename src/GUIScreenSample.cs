/*
 * Declares a screen that adds nothing to GUIScreenMultiView.
 */
using UnityEngine;

public class GUIScreenSample : GUIScreenMultiView
{
    
}
