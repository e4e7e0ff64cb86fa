/*
 * Keeps the first instance as the shared singleton, drops each instance onto the ground beneath
 * it, and scrolls the arrow material's texture vertically every frame.
 */
using UnityEngine;

public class ArrowControl : MonoBehaviour {
	
	public Material arrow;
	public float offsetSpeed;
	public Vector2 materialOffset;
	private bool moveMaterial;
	
	private static ArrowControl instance=null;
	
	public static ArrowControl GetInstance()
	{
		return ArrowControl.instance;
	}
	
	
	void Awake()
	{
		if(ArrowControl.instance == null)
		{
			ArrowControl.instance = this;
			this.moveMaterial=true;
			this.materialOffset=Vector2.zero;
			this.arrow.mainTextureOffset=this.materialOffset;
		}		
		Vector3 v3 = this.transform.position;
		v3.y = 0.5f;
		this.transform.position = v3;
		
		RaycastHit hit;
		
		// Probes from y 0.5 down to y -0.5; on a hit the arrow rests 0.15 above the surface,
		// otherwise it stays at y 0.5.
		if(Physics.Linecast(this.transform.position,this.transform.position+Vector3.down,out hit))
		{
			this.transform.position = hit.point+Vector3.up*0.15f;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(moveMaterial)
		{
			this.materialOffset.y+=this.offsetSpeed;
			if(this.materialOffset.y>=1)
			{
				this.materialOffset.y=0;
			}
			this.arrow.mainTextureOffset=this.materialOffset;
		}
	}
}
