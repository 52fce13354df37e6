using System;
using UnityEngine;

/// <summary>
/// Image effect that ramps the shader's "_Bright" and "_Accum" values from 0 up to their targets,
/// then removes itself.
/// </summary>
public class GrabPassBlur : MonoBehaviour
{
	private	Callback_GrabPassBlur	_Callback;

	public delegate void Callback_GrabPassBlur(GrabPassBlur	grabPassBlur);	

	private Material			_Material;
	private RenderTexture		_AccumTexture;

	private Transformer_Scalar	_Bright		= new Transformer_Scalar(0.0f);
	private Transformer_Scalar	_Accum		= new Transformer_Scalar(0.0f);

	// Use this for initialization
	void Start ()
	{
		_Material	= Resources.Load<Material>("Object/Materials/GrabPassBlurEffect");
	}
	
	// Update is called once per frame
	void Update ()
	{
		_Bright.Update(Time.deltaTime);
		_Accum.Update(Time.deltaTime);

		float	bright	= _Bright.GetCurScalar();
		float	accum	= _Accum.GetCurScalar();

		_Material.SetFloat("_Bright", bright);
		_Material.SetFloat("_Accum", accum);
	}

	/// <summary>
	/// Both tracks start at 0 and reach their targets at effectTime. Only the accum track carries
	/// the done callback, so completion follows its timeline.
	/// </summary>
	public void				Start_GrabPassBlur(float effectTime, float bright, float accumValue)
	{
		{
			TransformerEvent_Scalar	eventValue = null;

			eventValue = new TransformerEvent_Scalar(0.0f, 0.0f);
			_Bright.AddEvent(eventValue);
			eventValue = new TransformerEvent_Scalar(effectTime, bright);
			_Bright.AddEvent(eventValue);
		}
		_Bright.OnPlay();


		{
			TransformerEvent_Scalar	eventValue = null;

			eventValue = new TransformerEvent_Scalar(0.0f, 0.0f);
			_Accum.AddEvent(eventValue);
			eventValue = new TransformerEvent_Scalar(effectTime, accumValue);
			_Accum.AddEvent(eventValue);
			_Accum.SetCallback(null, OnDone_GrabPassBlur);
		}
		_Accum.OnPlay();
	}

	public void				SetCallback(Callback_GrabPassBlur callback)
	{
		_Callback = callback;
	}

	// Called by the camera to apply the image effect
	void OnRenderImage (RenderTexture source, RenderTexture destination)
	{
		// Create the accumulation texture
		if (_AccumTexture == null || _AccumTexture.width != source.width || _AccumTexture.height != source.height)
		{
			// The texture is rebuilt whenever the source size changes. It is seeded with the
			// current frame so the first blend has content.
			DestroyImmediate(_AccumTexture);
			_AccumTexture = new RenderTexture(source.width, source.height, 0);
			_AccumTexture.hideFlags = HideFlags.HideAndDontSave;
			Graphics.Blit (source, _AccumTexture);
		}
		
		// We are accumulating motion over frames without clear/discard
		// so the previous frame is already in the accumulation buffer
		_AccumTexture.MarkRestoreExpected();

		// Accumulate motion
		Graphics.Blit(_AccumTexture, destination, _Material);
	}

	// The hidden, unsaved texture is not released with the component, so it is released here.
	void OnDestroy ()
	{
		DestroyImmediate(_AccumTexture);
	}

	public void				OnDone_GrabPassBlur(TransformerEvent	eventValue)
	{
		// Unity defers the actual destruction to the end of the frame, so the callback below still
		// receives a live component.
		UnityEngine.Object.Destroy(this);
		
		if (_Callback != null)
		{
			_Callback(this);
		}
	}
}
