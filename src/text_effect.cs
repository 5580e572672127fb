using UnityEngine;

public class text_effect : MonoBehaviour 
{
	TextMesh t;
	float temp;
	float r,g,b;
	Vector3 temp_pos;
	
	void Start () 
	{
		t = this.gameObject.GetComponent("TextMesh") as TextMesh;
		r=t.color.r;g=t.color.g;b=t.color.b;
		transform.eulerAngles=new Vector3(45,0,0);
	}
	
	
	void Update () 
	{
		// Alpha drops by 2% of what remains each frame, so the fade speed depends on frame rate.
		// The text is destroyed below 0.1.
		temp=Mathf.Lerp(t.color.a,0,0.02f);
		t.color =new Vector4(r,g,b,temp);
		
		temp_pos=transform.position;
		// Rises 0.025 units per frame, not per second.
		transform.position=new Vector3(temp_pos.x,temp_pos.y+0.025f,temp_pos.z);
		
		if(temp<0.1f)
		{
			Destroy(gameObject);
		}
		
	}
	

}
