/*
 * Holds a targetIndex value; its Start method is empty.
 */
using UnityEngine;
public class PEPocketLine : MonoBehaviour {
    public int targetIndex;
    
	void Start () {
	}
}
