/*
 * Uses a bordered sprite's width as a gauge: Awake records the starting width as full, and both
 * setters scale that maximum by a fraction.
 */
using UnityEngine;

public class SupportScaleGuage : GameBehaviour
{
    exSpriteBorder exsb;
    float max;

    public SupportScaleGuage()
    {
    }

    void Awake()
    {
        exsb = gameObject.GetComponent<exSpriteBorder>();

        if (null == exsb)
        {
            exsb = gameObject.GetComponent<exSpriteBorderGaugeBar>();
        }

        max = exsb.width;
    }

    /// <summary>
    /// per is a fraction, so 0.5 halves the full width.
    /// </summary>
    public void SetPercent(float per)
    {
        exsb.width = max * per;
    }

    public void SetNum(float numMax, float num)
    {
        // A zero maximum empties the bar instead of dividing by zero.
        if (numMax == 0)
        {
            exsb.width = 0;
        }
        else
        {
            exsb.width = max * (num / numMax);
        }
    }
}
