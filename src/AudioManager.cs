using UnityEngine;

public class AudioManager : MonoBehaviour
{
	public AudioSource audioSource;
	float fadeInSpeed = 5;

	// Use this for initialization
	void Start()
	{
		audioSource.volume = 0;
	}

	// Update is called once per frame
	void Update()
	{
		// Volume rises by 1/5 per second, reaching full after about five seconds; the clip at 1
		// keeps it from growing further.
		audioSource.volume += 1 / fadeInSpeed * Time.deltaTime;


	}
}
