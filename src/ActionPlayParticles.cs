/*
 * Applies the loop setting and start color to a particle system, then plays it.
 */
using UnityEngine;

public class ActionPlayParticles : IAction 
{
	public ParticleSystem particleSys;
	public bool loop;
	public Color color = Color.white;
	
	void Awake() 
	{
		// When unassigned, it falls back to its own object's system, or disables itself if there
		// is none.
		if(particleSys == null) 
		{
			if(GetComponent<ParticleSystem> () == null)
			{
				Debug.Log("Action is missing the particle system");
				enabled = false;
			} 
			else 
			{
				particleSys = this.GetComponent<ParticleSystem> ();
			}
		}  
	}

	public override void Do()
	{
		particleSys.loop = loop;
		particleSys.startColor = color;
		particleSys.Play();
	}
}
