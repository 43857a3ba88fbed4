/*
 * Cycles the text of the GameStringsFont on this object through strList, advancing one entry every
 * changeTime seconds.
 */
using UnityEngine;
using System.Collections.Generic;

public class TimerSwitchString : MonoBehaviour
{
    [SerializeField]
    private List<string> strList;

    [SerializeField]
    private float changeTime;

    int cnt = 0;
    GameStringsFont gsfStr;

    float time = 0;

    void Awake()
    {
        gsfStr = gameObject.GetComponent<GameStringsFont>();
    }


    void Update()
    {

        if (null == gsfStr || null == strList || 0 == strList.Count)
        {
            Debug.LogError("nifsjlfkasjdklf");
            return;
        }

        time += Time.deltaTime;

        if (time >= changeTime)
        {
            time = 0;
            // cnt is incremented before indexing, so the first switch shows entry 1; with 3
            // entries the order is 1, 2, 0, 1.
            cnt++;

            gsfStr.text = strList[cnt % strList.Count];
        }
    }
}
