/*
 * Wraps the game object of an item attached to a character. The wrapper forwards visibility and
 * transform changes to it and tolerates the object being gone.
 */
using UnityEngine;

public class LinkItem
{
	// 굴렁쇠, 벨트
	protected			GameObject					_GameObject_LinkItem;
	protected			eLinkItemEquipType			_eEquipType;

	
	// 기본생성자.
	public						LinkItem()
	{
	}
	
	// 연결하기.
	public						LinkItem(GameObject go, eLinkItemEquipType eEquipType)
	{
		_GameObject_LinkItem = go;
		_eEquipType = eEquipType;

		// Changes the shader on the shared material of the first Renderer in the children. Every
		// renderer using that material is affected.
		Renderer renderer = go.GetComponentInChildren<Renderer>();
		renderer.sharedMaterial.shader = Shader.Find(GameDefine._CommonShaderName);
	}



	public void OnDestroy()
	{
		if(_GameObject_LinkItem != null)
		{
			// Destroys immediately, with asset destruction allowed, then clears the field. After
			// that, setters and repeat calls do nothing.
			GameObject.DestroyImmediate(_GameObject_LinkItem, true);
			_GameObject_LinkItem = null;
		}
	}


	
	public void                     SetVisible(bool IsVisible)
	{
		if(_GameObject_LinkItem != null)
		{
			_GameObject_LinkItem.SetActive(IsVisible);
		}
	}
	
	public void						SetPosition(Vector3 vPos)
	{
		if(_GameObject_LinkItem != null)
		{
			_GameObject_LinkItem.transform.position = vPos;
		}
	}
	
	public void						SetRotation(Quaternion quatRot)
	{
		if(_GameObject_LinkItem != null)
		{
			_GameObject_LinkItem.transform.rotation = quatRot;
		}
	}
	
	public void						SetScale(float Scale)
	{
		if(_GameObject_LinkItem != null)
		{
			_GameObject_LinkItem.transform.localScale = new Vector3(Scale, Scale, Scale);
		}
	}

	public eLinkItemEquipType		GetEquipType()
	{
		return _eEquipType;
	}
	
	public GameObject				GetGameObject_LinkItem()
	{
		return _GameObject_LinkItem;
	}
}
