using UnityEngine;

public class Timed : MonoBehaviour {

	public Material m_Mat;
	public float m_fTime;
	public float m_fDestruktionSpeed = 0.1f;




	// Use this for initialization
	void Start () {

		m_Mat =  renderer.material;

	
	}
	
	// Update is called once per frame
	void Update () {

		m_fTime += Time.deltaTime * m_fDestruktionSpeed;
		// Wraps back to zero at 1.5, so the amount cycles endlessly.
		if(m_fTime >= 1.5f){
			m_fTime = 0.0f;
		}

		m_Mat.SetFloat("_Amount",m_fTime);
	
	}
}
