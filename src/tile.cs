/*
 * Holds one letter tile's UI references, letter, key and positions, while its empty Start and
 * Update leave all behaviour to other code.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class tile : MonoBehaviour {
    public GameObject b_go;
    public Button b;
    public tile_button t_b;
    public GameObject ri_go;
    public RawImage ri;
    public RectTransform rt;
    public Image i;
    public Vector3 v3;
    public Vector3 origin_v3;
    public bool up;
    public string letter;
    public float slide_in_gap;
    public int n; //-2 is not used, -1 is for the spacebar

    void Start() {

    }

    void Update() {

    }
}
