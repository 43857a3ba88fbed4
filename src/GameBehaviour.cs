/*
 * Base MonoBehaviour adding interface-typed lookups: one returns a matching component on this
 * GameObject, the other gathers every matching MonoBehaviour in the scene.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameBehaviour : MonoBehaviour
{

    // インターフェース継承してるコンポネートを探して返す
    public I GetInterfaceComponent<I>() where I : class
    {
        return GetComponent(typeof(I)) as I;
    }
    // インターフェース継承してるコンポネートをシーン内の全MonoBehaviourから探す
    public static List<I> FindObjectsOfInterface<I>() where I : class
    {
        MonoBehaviour[] monoBehaviours = FindObjectsOfType(typeof(MonoBehaviour)) as MonoBehaviour[];
        List<I> InterfaceComponent = new List<I>();

        foreach (MonoBehaviour monoBehaviour in monoBehaviours)
        {
            I  _Object = monoBehaviour as I;
            if ( _Object != null )
            {
                InterfaceComponent.Add(_Object);
            }
        }
        return InterfaceComponent;
    }

}
