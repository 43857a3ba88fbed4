/*
 * While playing, Update counts frames and moves one cell forward every FrameWait frames. At the
 * end it wraps to cell 0, or stops on the last cell when not looping. SetFrame clamps the index
 * and turns it into the material's UV scale and offset. The GoTo methods set the cell, reset the
 * wait counter and start or stop play, so nothing moves until GoToAndPlay or GoToAndPlayInitial is
 * called.
 */
using UnityEngine;

/*
 *  < Specification >
 *  3D の板（Renderer のマテリアル）に貼ったスプライトシートを、フレーム単位でアニメーションさせる。
 *  シートは Columns x Rows のコマで、左上から右へ、上から下へ並ぶ。
 *  FrameWait フレームごとに 1 コマ進む（秒ではなくフレーム数で数える）。
 */
public class TortadorSprite3D : MonoBehaviour {

    public int Columns = 1;             // 横のコマ数
    public int Rows = 1;                // 縦のコマ数
    public int FrameCount = 1;          // 総コマ数
    public int FrameWait = 1;           // 1コマ進むまでのフレーム数
    public int InitialFrame = 0;        // 初期コマ
    [SerializeField]
    private bool m_bIsLoop = true;

    private int m_sFrameNow = 0;
    private int m_sWaitCount = 0;
    private bool m_bPlaying = false;

    /// <summary>
    /// Write-only; looping can also be set in the inspector.
    /// </summary>
    public bool IsLoop
    {
        set { m_bIsLoop = value; }
    }

    void Update()
    {
        if (!m_bPlaying)
            return;

        m_sWaitCount++;
        // A FrameWait of 1 or less moves one cell every frame.
        if (m_sWaitCount < FrameWait)
            return;
        m_sWaitCount = 0;

        int next = m_sFrameNow + 1;
        if (next >= FrameCount)
        {
            // ループしない場合は最後のコマで止まる。
            if (m_bIsLoop)
            {
                next = 0;
            }
            else
            {
                next = FrameCount - 1;
                m_bPlaying = false;
            }
        }
        SetFrame(next);
    }

    public int GetFrameNow()
    {
        return m_sFrameNow;
    }

    public void GoToAndPlay(int sFrame)
    {
        SetFrame(sFrame);
        m_sWaitCount = 0;
        m_bPlaying = true;
    }

    public void GoToAndStop(int sFrame)
    {
        SetFrame(sFrame);
        m_sWaitCount = 0;
        m_bPlaying = false;
    }

    public void GoToAndPlayInitial()
    {
        GoToAndPlay(InitialFrame);
    }

    public void GoToAndStopInitial()
    {
        GoToAndStop(InitialFrame);
    }

    // コマを設定し、マテリアルの UV をそのコマに合わせる。
    void SetFrame(int sFrame)
    {
        // Keeps the cell between 0 and FrameCount-1; a FrameCount of 0 or less holds it at 0.
        m_sFrameNow = Mathf.Clamp(sFrame, 0, Mathf.Max(0, FrameCount - 1));

        if (renderer == null || renderer.material == null)
            return;
        int cols = Mathf.Max(1, Columns);
        int rows = Mathf.Max(1, Rows);
        int col = m_sFrameNow % cols;
        int row = m_sFrameNow / cols;
        Vector2 size = new Vector2(1.0f / cols, 1.0f / rows);
        renderer.material.mainTextureScale = size;
        // Row 0 is at the top of the texture, so v is counted down from 1: with 4 columns and 2
        // rows, cell 5 is column 1, row 1, which gives scale (0.25, 0.5) and offset (0.25, 0).
        renderer.material.mainTextureOffset = new Vector2(col * size.x, 1.0f - (row + 1) * size.y);
    }
}; // 끝
