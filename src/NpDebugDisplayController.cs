/*
 * Keeps an on-screen log of up to 100 entries in a single persistent GameObject, fed by the static
 * Log methods and, after RegisterLogCallBack, by CallbackLog passed to RegisterCallbackController.
 * AddLogData queues entries, and OnGUI draws either the newest entry as a one-line button or the
 * whole list in a scroll view, newest first. An entry flagged to stop freezes the queue,
 * deactivates every other GameObject found and forces the expanded list onto a dark blue
 * background. Outside debug builds the object deactivates itself and keeps no queue, so logging
 * does nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class NpDebugDisplayController : MonoBehaviour
{
    private static NpDebugDisplayController s_This = null;

    private Queue<LogData> m_StrQueue;
    private Vector2 m_ScrollPosition;
    private bool m_IsOneLine = true;
    private bool m_IsAlways;
    private bool m_IsStop;

    /// <summary>
    /// Vertical offset for both views; the multi-line area runs from here to the screen bottom, so
    /// an offset of 40 on a 1080-high screen gives a 1040-high area.
    /// </summary>
    private float m_OffsetY;

    public class LogData
    {
        public LogData(string logStr, string stackStr, LogType logType)
        {
            log = logStr;
            stack = stackStr;
            type = logType;
        }

        public string log;
        public string stack;
        public LogType type;
    }

    public static void RegisterLogCallBack(bool IsAlways = false)
    {
        // IsAlways decides whether the one-line button is drawn at all; without it nothing shows
        // until a stop expands the list.
        GetInstance().m_IsAlways = IsAlways;
        GetInstance().RegistCallBack();
    }

    public static void Log(string str)
    {
        GetInstance().AddLogData(new LogData(str, string.Empty, LogType.Log), false);
    }

    public static void LogWarning(string str)
    {
        GetInstance().AddLogData(new LogData(str, string.Empty, LogType.Warning), false);
    }

    public static void LogError(string str)
    {
        // Environment.StackTrace is captured here, so the stored trace also includes this method
        // and its callers.
        GetInstance().AddLogData(new LogData(str, System.Environment.StackTrace, LogType.Error), false);
    }

    public static void LogErrorPause(string str)
    {
        GetInstance().AddLogData(new LogData(str, System.Environment.StackTrace, LogType.Error), true);
    }

    public static NpDebugDisplayController GetInstance()
    {
        if (s_This == null)
        {
            GameObject pObj = new GameObject("NpDebugDisplayController");
            // Awake runs during AddComponent, so s_This is already set when GetInstance returns
            // it.
            pObj.AddComponent<NpDebugDisplayController>();
        }

        return s_This;
    }

    private void Awake()
    {
        if (s_This == null)
        {
            DontDestroyOnLoad(gameObject);
            s_This = this;

            // In non-debug builds m_StrQueue stays null, which makes AddLogData and OnGUI do
            // nothing.
            if (!Debug.isDebugBuild)
            {
                gameObject.SetActive(false);
                return;
            }

            m_StrQueue = new Queue<LogData>();

            m_IsStop = false;
            m_IsOneLine = true;
        }
        else
        {
            // A second instance removes itself, so s_This keeps pointing to the first one.
            Destroy(gameObject);
        }
    }

    private void OnDestroy()
    {
        Application.RegisterLogCallback(null);
        s_This = null;
    }

    public void AddLogData(LogData data, bool isStop)
    {
        // Once a stopping entry arrives, every later entry is dropped, so the paused screen keeps
        // the entries up to the one that stopped it.
        if (!m_IsStop)
        {
            m_IsStop = isStop;

            if (m_StrQueue != null)
            {
                m_StrQueue.Enqueue(data);
                // Caps the history at 100 entries: the 101st entry pushes out the oldest.
                if (m_StrQueue.Count > 100)
                {
                    m_StrQueue.Dequeue();
                }
            }
            if (isStop && m_StrQueue != null)
            {
                StopApplication();
            }
        }
    }

    private void OnGUI()
    {
        if (m_StrQueue == null)
        {
            return;
        }

        // TypeGUIColor changes GUI.color while drawing, so the previous color is restored
        // afterwards.
        Color OldColor = GUI.color;
        
        if (m_IsOneLine)
        {
            if (m_IsAlways)
            {
                OneLineFunc();
            }
        }
        else
        {
            MultiLineFunc();
        }

        GUI.color = OldColor;
    }

    private void OneLineFunc()
    {

        LogData[] datas = m_StrQueue.ToArray();
        if (datas.Length > 0)
        {
            TypeGUIColor(datas[datas.Length - 1].type);
            if (GUI.Button(new Rect(0, m_OffsetY, Screen.width, 40), datas[datas.Length - 1].log))
            {
                m_IsOneLine = false;
            }
        }
    }

    private void MultiLineFunc()
    {
        if (!m_IsStop)
        {        
            GUI.color = Color.white;
            GUI.Box(new Rect(0, m_OffsetY, Screen.width, Screen.height - m_OffsetY), string.Empty);
        }

        GUI.color = Color.white;
        GUILayout.BeginArea(new Rect(0, m_OffsetY, Screen.width, Screen.height - m_OffsetY));

        m_ScrollPosition = GUILayout.BeginScrollView(m_ScrollPosition);
        GUILayout.BeginVertical();

        LogData[] datas = m_StrQueue.ToArray();
        // Loops backwards so the newest entry is listed at the top.
        for (int i = datas.Length - 1; i >= 0; i--)
        {

            TypeGUIColor(datas[i].type);
            GUILayout.Label(datas[i].log + "\n" + datas[i].stack);

        }

        GUILayout.EndVertical();
        GUILayout.EndScrollView();

        // After a stop the Close button is hidden, so the expanded list cannot be collapsed.
        if (!m_IsStop)
        {
            if(GUILayout.Button("Close"))
            {
                m_IsOneLine = true;
            }
        }

        GUILayout.EndArea();
    }

    private void TypeGUIColor(LogType type)
    {
        // Log types not listed here keep whatever GUI.color was set before.
        switch (type) {
            case LogType.Log:
                GUI.color = Color.white;
                break;
            case LogType.Warning:
                GUI.color = Color.yellow;
            break;
            case LogType.Error:
                GUI.color = new Color(1.0f, 0.35f, 0.35f, 1.0f);
            break;
            case LogType.Assert:
                GUI.color = Color.cyan;
                break;
            case LogType.Exception:
                GUI.color = new Color(1.0f, 0.35f, 0.35f, 1.0f);
                    break;
        }
    }

    public void RegistCallBack()
    {
        RegisterCallbackController.Add(new RegisterCallbackController.StopProc(CallbackLog));
    }

    void CallbackLog(string log, string stack, LogType type)
    {
        // Only errors and exceptions keep their stack trace and stop the application; logs,
        // warnings and asserts do neither.
        if (type == LogType.Error || type == LogType.Exception)
        {
            AddLogData(new LogData(log, stack, type), (type == LogType.Error || type == LogType.Exception));
        }
        else
        {
            AddLogData(new LogData(log, string.Empty, type), (type == LogType.Error || type == LogType.Exception));
        }
    }

    private void StopApplication()
    {
        // Every other GameObject found is deactivated, including any holding scene cameras, so
        // this object gets its own camera below to clear the screen.
        Object[] objects = Object.FindObjectsOfType(typeof(GameObject));
        foreach (GameObject v_gobject in objects)
        {
            if (v_gobject == gameObject) continue;

            v_gobject.SetActive(false);
        }

        Camera pBackgroundCam = gameObject.GetComponent<Camera>();
        if (pBackgroundCam == null)
        {
            pBackgroundCam = gameObject.AddComponent<Camera>();
        }
        pBackgroundCam.backgroundColor = new Color(0.1f, 0.1f, 0.6f, 1);

        pBackgroundCam.clearFlags = CameraClearFlags.Color;

        // Switches to the multi-line view so the full history is shown.
        m_IsOneLine = false;
    }

    public void SetOneLine(bool OneLine)
    {
        m_IsOneLine = OneLine;
    }

    public void SetOffsetY(float OfsY)
    {
        m_OffsetY = OfsY;
    }
}
