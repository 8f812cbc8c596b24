/*
 * Fades a tire-mark mesh and then destroys it. Once done is set, the timer that Main loads counts
 * down in milliseconds of ControlScript.delta. After that, each frame lowers every vertex alpha,
 * and the object is destroyed when none stays above zero.
 */
using UnityEngine;

public class TireMarkScript : MonoBehaviour {

[System.NonSerialized]
public bool done;
private float timer;
private float alph;
private Color[] col;

private float delta;

public bool isSmooth;
public Texture2D smoothTexture;
public Material rimMaterial;

void Start ()
{
	if (isSmooth)
		renderer.material.mainTexture = smoothTexture;
}

void Update () {
	
	delta = ControlScript.delta;
	
	if(done)
		timer -= delta;

	if(timer <= 0){
		alph = 0;
		col = GetComponent<MeshFilter>().mesh.colors;
		
		for(int i=0; i < col.Length; i++){
			// At a delta of 16.7 this removes 0.0167 per frame, so a full mark fades in about 60
			// frames. The 0.002 floor keeps it fading while delta is 0.
			col[i].a -= Mathf.Max(0.002f,0.001f*delta);
			if(col[i].a > alph){
				alph = col[i].a;
			}
		}
	GetComponent<MeshFilter>().mesh.colors = col;
	}

	// Destroy mesh if it has become transparent	
	if(alph <= 0 && done){
		Destroy (gameObject);
	}
}

public void Main () {
	timer = ControlScript.tireMarkTime;
	alph = 1;
}
}
