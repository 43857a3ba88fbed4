// Stand-in of the UniWeb HTTP library's example WebSocket client component, which the game only names.
using UnityEngine;

public class WebSocketClientExample : MonoBehaviour
{
}
