/*
 * Serializable settings for one login bonus step: messages before and after loading, with a wait
 * between them.
 */
using System;

[System.Serializable]
public class LOGINBONUS_FUNCTION_NODE
{
    public string BeginSendMessage; //読込み前
    public float WaitTime;          //読込み前から読込みまでの時間(秒)
    public string EndSendMessage;   //読込み完了時
}
