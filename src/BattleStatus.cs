using UnityEngine;

/// <summary>
/// Battle state that is stored as a serialized string through LocalBaseData.
/// </summary>
public class BattleStatus : LocalBaseData
{
    /// <summary>
    /// コンストラクタ
    /// </summary>
    public BattleStatus()
    {
    }

    /// <summary>
    /// ログに内部データを出力する
    /// </summary>
    public void DumpLog()
    {
    }

    #region シリアライズ用関数
    /// <summary>
    /// シリアライズデータを引数の文字列から再構築する
    /// </summary>
    /// <param name="strData"></param>
    /// <returns></returns>
    public override bool LoadDataString( string strData )
    {
        // Always returns true. This method does not check whether the string is valid.
        SetStringData( strData );

        return true;
    }

    /// <summary>
    /// シリアライズデータを文字列にして返す
    /// </summary>
    /// <returns></returns>
    public override string GetDataString()
    {
        // 数値が変更されている可能性があるのでここで更新
        ResetWork();
        // ResetWork runs first so the returned string reflects any values changed since the last
        // load.
        return m_oStrData;
    }

    #endregion
}
