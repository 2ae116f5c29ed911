using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Holds a full answer: its words plus tile keys in play order.
/// </summary>
public class solution : MonoBehaviour {
    /*
     tile key... 
     -2: not used
     -1: space
     */
    public word[] words;
    public string text = string.Empty;
    /// <summary>
    /// Keys may include -1 for space and -2 for unused slots.
    /// </summary>
    public List<int> tiles = new List<int>(); //tile keys, in their original order
}
