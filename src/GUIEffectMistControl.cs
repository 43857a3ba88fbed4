/*
 * Makes a child named "mist" drift: while running is true, sine waves of the elapsed time fade the
 * gray and alpha of its own material copy and sway it around its starting X.
 */
using UnityEngine;

public class GUIEffectMistControl : MonoBehaviour
{
    GameObject goMist;
    float BaseX;

    Material mat;

    public bool running = true;
    private float alphRandSpeed = 0.1f;
    private float grayRandSpeed = 0.1f;
    private float moveRandSpeed = 0.1f;

    private float jigXDist = 15.0f;

    float elapsed;

    void Start()
    {
        goMist = transform.Find("mist").gameObject;

        alphRandSpeed = Random.Range(0.1f, 0.5f);
        grayRandSpeed = Random.Range(0.1f, 0.5f);
        moveRandSpeed = 0.1f;
        BaseX = goMist.transform.localPosition.x;

        mat = new Material(goMist.renderer.sharedMaterial);
        goMist.renderer.material = mat;

    }

    void Update()
    {
        if (!running)
        {
            return;
        }

        elapsed += Time.deltaTime;

        // Alpha stays in 0.3–0.7 and gray in 0–0.6, and with speeds of 0.1–0.5 one cycle takes
        // about 13 to 63 seconds, so the fades are slow.
        float cAlpha = 0.5f + Mathf.Sin(alphRandSpeed * elapsed) * 0.2f;
        float cGray = 0.3f + Mathf.Sin(grayRandSpeed * elapsed) * 0.3f;
        mat.color = new Color(cGray, cGray, cGray, cAlpha);

        float cx = Mathf.Sin(moveRandSpeed * elapsed) * jigXDist;
        Util.SetLocalX(goMist.transform, BaseX + cx);
    }
}
