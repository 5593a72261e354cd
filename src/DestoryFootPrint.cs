/*
 * Fades a footprint's material toward color over 5 s after a 3 s delay, and destroys the object 8
 * s after Start, which is when the fade ends.
 */
using UnityEngine;

using DG.Tweening;

public class DestoryFootPrint : MonoBehaviour {

	public Color color;
	void Start()
	{
		DestroyFoot();
	}

	//脚印淡出 过3秒后自动消失
	private void DestroyFoot()
	{
		GetComponent<Renderer>().material.DOColor(color, 5).SetDelay(3);
		 
		//脚印克隆体 过8秒后自动销毁
		Destroy(gameObject, 8f);
	}
}
