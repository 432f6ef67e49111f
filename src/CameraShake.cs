using UnityEngine;
using System.Collections;

public class CameraShake : MonoBehaviour
{
	#region member variable
	Vector3 myLocalPosition = Vector3.zero;			//Local 포지션 저장
	#endregion
	
	#region MonoBehaviour function
	// Use this for initialization
	void Start ()
	{
		// The resting position is captured once at Start; moving the camera later means shakes
		// return it to this old spot.
		myLocalPosition = transform.localPosition;
	}
	#endregion
	
	#region public function
	// 흔드릴때 호출
	public void PlayCameraShake()	
	{
		transform.localPosition = myLocalPosition;						//Camera 원래 포지션으로 초기화
		StopAllCoroutines();											// 다른 흔들기 동작 전부 중지
		StartCoroutine(CameraShakeProcess(2f, 1f));						// 흔드는 코루틴 동작
	}
	#endregion
	
	#region private function
	// shakeTime동안 진동을 준다.
	private IEnumerator CameraShakeProcess(float shakeTime, float shakeSense)
	{
		float deltaTime = 0f;
		// Each frame the camera sits at a new random offset, up to 1 unit per axis, around its
		// resting position, for about 2 seconds before it snaps back.
		while(deltaTime < shakeTime)
		{
			// 현재 프래임 시간을 더한다 (실시간 경과시간)
			deltaTime += Time.deltaTime;
			
			Vector3 pos = Vector3.zero;
			pos.x = Random.Range(-shakeSense, shakeSense);
			pos.y = Random.Range(-shakeSense, shakeSense);
			pos.z = Random.Range(-shakeSense, shakeSense);

			// shakeTime동안 위치 변동 시킴
			transform.localPosition = myLocalPosition + pos;
			
			// Frame이 끝날때까지 대기
			yield return new WaitForEndOfFrame(); 
		}
		// 진동 끝나면 포지션 원상복귀
		transform.localPosition = myLocalPosition;
	}
	#endregion
	
}
