using UnityEngine;

// 플레이어 또는 보스를 따라가며 쉐이크 기능을 가진 카메라
public class camera_manager : MonoBehaviour {
	
	public static camera_manager m_Camera;

	public AudioClip[] C_Audio;	// 카메라에게 사운드를 삽입

	public Vector3 offset;		// 기존 카메라 오프셋
	public GameObject Target;	// 카메라가 따라갈 플레이어

	public Camera cam;			// 카메라

	private Vector3 Camerapos;	// 카메라 위치
	private Vector3 SavePos;	// 카메라 위치 저장(쉐이크에 사용됨)
	private Vector3 BossPos = new Vector3(0f,0f,0f);	// 보스 위치를 보냄

	private bool shake;			// 쉐이크 여부
	private float power;		// 쉐이크 파워
	private float speed;		// 쉐이크 속도

	private AudioSource Audio;	// 오디오 소스

	/// <summary>
	/// Awake sets the static instance, so other scripts must reach m_Camera only after this object
	/// has woken.
	/// </summary>
	private void Awake() {
		m_Camera = this;
		shake = false;
		power = 0;
		speed = 0;
		Audio = this.gameObject.GetComponent<AudioSource> ();
		cam = this.gameObject.GetComponent<Camera>();
	}

	/// <summary>
	/// Once called, the camera stops following Target and centres on Pos plus offset, because
	/// LateUpdate checks B_sommon first.
	/// </summary>
	public void On_B_Sommon(Vector3 Pos){
		GamePlay.m_GamePlay.B_sommon = true;
		BossPos = Pos;
	}

	/// <summary>
	/// Runs in LateUpdate so the target has already moved this frame before the camera follows.
	/// </summary>
	void LateUpdate () {
		// 보스가 등장하지 않았을 때만
		if (!GamePlay.m_GamePlay.B_sommon) {
			// 플레이어위치에서 플레이어 위치에 오프셋 값을 더함
			Camerapos.x = Target.transform.position.x+offset.x;
			Camerapos.y = Target.transform.position.y+offset.y;
			Camerapos.z = Target.transform.position.z+offset.z;
			}
		else { 
			// 보스가 등장했다면, 보스 위치를 기준으로 오프셋값을 더함
			Camerapos.x = BossPos.x+offset.x;
			Camerapos.y = BossPos.y+offset.y;
			Camerapos.z = BossPos.z+offset.z;
		}

		// 쉐이크 상태가 아닐경우
		if (!shake) {
			// Lerp factor 5 * deltaTime closes about 8% of the gap per frame at 60 fps, so the
			// camera trails the target smoothly.
			this.transform.position = Vector3.Lerp(this.transform.position, Camerapos, 5f * Time.deltaTime);
			// Offset always drifts back toward (0, 16.8, -30), so a changed offset only lasts a
			// few seconds.
			offset = Vector3.Lerp (offset, new Vector3 (0, 16.8f, -30f), 1f * Time.deltaTime);		// 보스 등장후 오프셋 값을 처음으로 되돌림
		} else {
			float shakeX = 0f;	// 카메라를 X축으로 흔드는 양을 결정
			float shakeZ = 0f;	// 카메라를 Z축으로 흔드는 양을 결정

			// 정해진 power에 따라 LateUpdate로 한 번 마다 일정량 흔들림
			// Random 값이 0이면 power 받은 값 만큼 흔듦, 1이면 power의 음수 만큼 흔듦, 2 이면 미동도 하지 않음
			int r = Random.Range(0,3);
			if (r == 0) {
				shakeX = power;
			}
			else if (r == 1) {
				shakeX = power*(-1f);
			}
			else if (r == 2) {
				shakeX = 0f;
			}

			r = Random.Range(0,3);
			if (r == 0) {
				shakeZ = power;
			}
			else if (r == 1) {
				shakeZ = power*(-1f);
			}
			else if (r == 2) {
				shakeZ = 0f;
			}

			// Camerapos값이 계속 바뀌는 거라 카메라가 중심에서 벗어나는 걸 막기위해, 저장된 카메라의 위치로 수시로 되돌려 놓음
			SavePos = Vector3.Lerp (SavePos, Camerapos, 5f * Time.deltaTime);

			// LateUpdate실행 한 번 과 speed의 값만큼 power의 값이 감소함
			power -= speed;

			// transform.position 값이 한 프레임 마다 바뀌기 때문에 한 프레임마다 흔들림이 발생
			this.transform.position = new Vector3(SavePos.x+shakeX, SavePos.y, SavePos.z+shakeZ);

			// power값이 0보다 작으면, 쉐이크를 종료함
			if (power < 0) {
				shake = false;
				power = 0f;
			}
		}
		
		
		// 디버그 용, 키패드 2를 누르면 카메라가 진동함
		if (Input.GetKey (KeyCode.Keypad2) && !shake) {
			On_Shake (0.1f, 0.005f);
		}
	}

	// 쉐이크가 작동하게 해줌
	public void On_Shake(float pow, float spd){
		shake = true;
		power = pow;
		speed = spd;
		SavePos = this.transform.position;
	}

	// 사운드 재생하게 함
	public void Sound_Play(int i, float v, bool ran = false){
		if (ran) {
			Audio.pitch = Random.Range(1f,1.2f);
		} else {
			Audio.pitch = 1;
		}
		Audio.volume = v;
		Audio.clip = C_Audio[i];
		Audio.Play();
	}
}
