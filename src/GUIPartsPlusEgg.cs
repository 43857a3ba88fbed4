/*
 * Shows a "+n" count on a child label named PLUS and hides its own object when the count is not
 * positive.
 */
using UnityEngine;

public class GUIPartsPlusEgg : MonoBehaviour
{
    GameObject goPLUS;
    GameStringsFont gsfPLUS;

    int plus;

    void Awake()
    {
        foreach (Transform inP in gameObject.transform)
        {
            if (inP.name == "PLUS")
            {
                goPLUS = inP.gameObject;
                gsfPLUS = inP.gameObject.GetComponent<GameStringsFont>();
            }
        }
    }

    public int Plus
    {
        get { return plus; }
        // A value of 0 or below hides the object; a value of 3 shows "+3".
        set { 
            plus = value;
            if (gsfPLUS != null) gsfPLUS.text = "+"+plus.ToString();
            if (value > 0) gameObject.SetActive(true);
            else gameObject.SetActive(false);
        }
    }
}
