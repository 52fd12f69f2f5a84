/*
 * Destroys its own GameObject once its particle system is no longer alive, and CancelLooping lets
 * a looping effect reach that end.
 */
using UnityEngine;

public class DestroyParticle : MonoBehaviour 
{

	private ParticleSystem _particle;

	public void Start()
	{
		_particle = this.GetComponent<ParticleSystem>();
	}

	public void Update()
	{
		if (_particle && !_particle.IsAlive())
		{
			GameObject.Destroy(gameObject);
		}
	}

	public void CancelLooping()
	{
		_particle.loop = false;
	}

}
