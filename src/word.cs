/*
 * Holds one word's tile keys, text, points and check/valid flags.
 */
using UnityEngine;

public class word : MonoBehaviour {
    public int[] tiles;
    public bool is_checked;
    public bool valid = true;
    public int points;
    public string text = string.Empty;
}
