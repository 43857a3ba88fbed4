/*
 * Pairs a GameObject with its exSprite display component in private fields; the constructor
 * assigns neither, so both start out null.
 */
using UnityEngine;
using UnityEngine;

/*---------------------------------------------------------
 * exSpriteObject
 * ・exSpriteを使った2Dオブジェクト
 * -------------------------------------------------------*/
public class exSpriteObject
{
    GameObject obj;  // ゲームオブジェクト
    exSprite  spr;   // 表示用コンポーネント
   
    /*---------------------------------------------------------
    * exSpriteObject::exSpriteObject
    * -------------------------------------------------------*/
    public exSpriteObject()
    {
    }
}
