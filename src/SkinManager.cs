/*
 * Applies the saved skin texture, storeItemActiveIndex with 0 as the default, to every material of
 * the body renderer.
 */
using UnityEngine;

public class SkinManager : MonoBehaviour {

	public static SkinManager Instance;
	public Texture[] bikeSkins;
	public SkinnedMeshRenderer body;
	void Awake(){
		if (Instance == null) {
			Instance = this;
		}	
		int index = PlayerPrefs.GetInt ("storeItemActiveIndex", 0);
		applySkinByID (index);
	}
	// Use this for initialization
	void Start () {
	
	}
	public void applySkinByID(int id){
		// The id must be a valid bikeSkins index.
		Texture activeSkin = bikeSkins [id];
		for (int i = 0; i < body.materials.Length; i++) {
			body.materials [i].mainTexture = activeSkin;
		}
	}

}
