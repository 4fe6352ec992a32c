/*
 * Shows a number in its TextMesh that rises at RISING_NUM_SPEED and destroys itself after
 * RISING_NUM_LIFETIME seconds; Init resets the lifetime.
 */
using UnityEngine;

public class RisingNumber : BaseEntityBehaviour {

    private float lifetime;
	public void InitNumber (int num) 
    {
        GetComponent<TextMesh>().text = num.ToString();
	}

    public override void Init()
    {
        lifetime = GameConstants.RISING_NUM_LIFETIME;
    }
	
	public override void Progress ()
    {
        lifetime -= Time.deltaTime;
        transform.position += new Vector3(0, GameConstants.RISING_NUM_SPEED * Time.deltaTime, 0);
        if(lifetime <= 0)
        {
            Destroy(gameObject);
        }
	}
}
