/*
 * On each left-button press, moves the effect to the pointer's world position and restarts its
 * particle system.
 */
using UnityEngine;

public class TouchEffect : MonoBehaviour
{
	public Camera camera;
	public GameObject effect;

	void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
			effect.transform.position = camera.ScreenToWorldPoint(Input.mousePosition);
			EffectParticle();

        }
        else if (Input.GetMouseButtonUp(0))
        {
            
        }
    }

	void EffectParticle()
    {
		// Clearing first removes the previous touch's particles before the effect replays.
		effect.GetComponent<ParticleSystem>().Clear();
        effect.GetComponent<ParticleSystem>().Play();
    }
}
