/*
 * Fades out a 3D text tilted 45 degrees while it rises 0.025 each frame. Alpha keeps 98% of its
 * value per frame, so starting from 1 it falls below 0.1 and the object is destroyed after 114
 * frames.
 */
using UnityEngine;

public class text_effect : MonoBehaviour 
{
	TextMesh text_mesh;
	float alpha;
	float r,g,b;
	Vector3 temp_pos;
	
	void Start () 
	{
		text_mesh = this.gameObject.GetComponent("TextMesh") as TextMesh;
		r=text_mesh.color.r;g=text_mesh.color.g;b=text_mesh.color.b;
		transform.eulerAngles=new Vector3(45,0,0);
	}
	
	
	void Update () 
	{
		alpha=Mathf.Lerp(text_mesh.color.a,0,0.02f);
		text_mesh.color =new Vector4(r,g,b,alpha);
		
		temp_pos=transform.position;
		transform.position=new Vector3(temp_pos.x,temp_pos.y+0.025f,temp_pos.z);
		
		if(alpha<0.1f)
		{
			Destroy(gameObject);
		}
		
	}
	

}
