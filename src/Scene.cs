/*
 * Base class for scenes. Start adds a GameObject with an AudioListener at the origin, creates the
 * app instance, and only then calls the subclass's Initialize, so Initialize can use AppInstance.
 */
using UnityEngine;

public abstract class Scene : MonoBehaviour
{
	private GameObject			_SoundListenerObject		= null;
	
	// Use this for initialization
	void Start ()
	{	
		_SoundListenerObject		= new GameObject("SoundListenerObject");
		_SoundListenerObject.transform.position	= new Vector3(0.0f, 0.0f, 0.0f);
		_SoundListenerObject.AddComponent<AudioListener>();


		AppInstance.CreateInstance();
		Initialize();
	}
	
	// Update is called once per frame
	public virtual void		Update ()
	{
		
	}

	public abstract void	Initialize();
	public abstract void	Destroy();
}
