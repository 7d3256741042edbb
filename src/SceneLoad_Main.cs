using UnityEngine;
using GalneRix.Core;
using UnityEngine.Networking;


/// <summary>
/// Behaviour for the main scene; Start does nothing.
/// </summary>
public class SceneLoad_Main : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
}
