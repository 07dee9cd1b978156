using UnityEngine;

public class Pt_hit : MonoBehaviour {	
	private bool pton=false;
	private float s_delay=0;
	
	private ParticleEmitter myparticle;
	
	// Use this for initialization
	void Start () {
		myparticle = particleEmitter;
		myparticle.emit = false;
	}
	
	public void ParticleOn()
	{	
		myparticle.emit = true;
		pton=true;
	}
	
	// Update is called once per frame
	void Update () {
		if(pton){
			// Emission stops on the first frame after more than 0.1 s has accumulated; calling
			// ParticleOn mid-burst does not reset the timer.
			if(s_delay > 0.1f){
				myparticle.emit = false;
				pton=false;
				s_delay=0;
			}
			else
				s_delay += Time.deltaTime;
		}
	}
}
