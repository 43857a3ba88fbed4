/*
 * Stores a party index on an icon object; it starts at 0.
 */
using UnityEngine;

public class TortadorColosseumPartyIcon : MonoBehaviour
{
    public int sPartyIndex = 0;
}
