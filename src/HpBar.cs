using UnityEngine;

public class HpBar : MonoBehaviour
{
	/// <summary>
	/// 设置血量0~1
	/// </summary>
	/// <param name="f">The float f.</param>
	public void SetBar(float f) {
		gameObject.transform.localScale =  new Vector3(f, 1.0f);
    }
}
