using UnityEngine;

/// <summary>
/// A component that an ObjectBinding can hold: the binding reaches the bound GameObject, its
/// components and, when the binder is a GameStringsFont, its text through it.
/// </summary>
public class GameObjectBinder : MonoBehaviour
{
}
