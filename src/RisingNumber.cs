using UnityEngine;

public class RisingNumber : BaseEntityBehaviour {

    private float lifetime;
	public void InitNumber (int num) 
    {
        GetComponent<TextMesh>().text = num.ToString();
	}

    public override void Init()
    {
        lifetime = 2;
    }
	
	public override void Progress ()
    {
        lifetime -= Time.deltaTime;
        transform.position += new Vector3(0, 0.2f * Time.deltaTime, 0);
        if(lifetime <= 0)
        {
            Destroy(gameObject);
        }
	}
}
