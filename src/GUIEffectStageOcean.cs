/*
 * Pans and zooms a camera over a water tile. Init must run first to read the camera's field of
 * view, pitch and start position and to work out the visible width. SetPosition then moves the
 * camera away from that start by an offset and a zoom scale.
 */
using UnityEngine;

public class GUIEffectStageOcean : MonoBehaviour 
{
    public GameObject camgo;
    public GameObject waterTile;

    Vector3 initalPosition;

    float M_top;
    float M_left;
    float M_right;
    float M_bottom;

    float M_w;
    float M_h;

    float initialDistance = 1;
    float initalWidth = 1;
    float camTan = 0.3f;
    float FOV = 45.0f;

    public float Calibration = 4.0f;

	public void Init (float _w, float _h) 
    {
        M_w = _w;
        M_h = _h;
        M_top = _h / 2;

        M_left = -_w / 2;
        M_right = -M_left;
        M_bottom = -M_top;

        FOV = camgo.GetComponent<Camera>().fieldOfView;

        initalPosition = camgo.transform.localPosition;
        // This is the slant distance from the camera to the tile. For example, tile y −10 and
        // pitch 30° give 10 / cos 60° = 20, and with a FOV of 45° the width seen there is 2·tan
        // 22.5°·20 ≈ 16.6.
        initialDistance = Mathf.Abs(waterTile.transform.localPosition.y) / Mathf.Cos( (90-camgo.transform.localEulerAngles.x) * Mathf.Deg2Rad);

        //1/2 表示区域の幅
        float halfFov = FOV / 2;
        camTan = Mathf.Tan(halfFov * Mathf.Deg2Rad);
        initalWidth = camTan * initialDistance * 2;

        transform.position = Vector3.left * 30000;
	}
	
	// Update is called once per frame
	void Update () {
	}

    public void SetPosition(Vector2 xypos, float scale)
    {
        //移動位置の変化:スケールの逆数で変化
        float r_scale = initalWidth / scale;
        float view_width_t = r_scale / 2 / camTan;

        //カメラの位置（近ければ広く見えるので近づける）
        float cameraOffsetZ = initialDistance - view_width_t;

        float c = initalWidth / M_w;
        c *= Calibration;

        Vector3 pos = initalPosition
                        - camgo.transform.right * (c * xypos.x)
                        - camgo.transform.up * (c * xypos.y)
                        + camgo.transform.forward * (cameraOffsetZ)
                        ;

        camgo.transform.localPosition = pos;
    }


}
