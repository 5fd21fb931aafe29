//------------------------------------------------------
// Stretch 스크립트
//
// 이 스크립트에서는 캠크 컴포넌트가 붙어 있는 게임 오브젝트의
// 크기를 변경시키는 부분을 처리합니다. 
//------------------------------------------------------

using UnityEngine;

//--------------------------------------------------
// Scaling
//--------------------------------------------------
[AddComponentMenu("NGUI/UI/csStretch")]
public class csStretch : MonoBehaviour
{
    public enum Style
    {
        None,			//단지 1:1 비율로만 변경 
        Horizontal,		// 가로 비율을 고정시키고  세로를 baseResolution 비율에 맞추어서 변경함
        Vertical,		// 세로 비율을 고정시키고  가로 baseResolution 비율에 맞추어 확대 축소
        Both,			// 가로와 세로 비율 고정으 뭉갬
        BasedOnHeight	// 가로 이미지 사용시 중앙을 고정시키고 가로를 잘라서 보여줌.
    }

    public Camera uiCamera;
    public Style style = Style.None;		// style 정보 변수
    public Vector2 relativeSize = Vector2.one; // 이미지 원본 사이즈 (게임 오브젝트의 변환후 크기)

	Transform mTrans;
	UIRoot mRoot;


	//--------------------------------------------------------
	// Awake 이벤트
	//--------------------------------------------------------
    void Awake()
    {
        if (uiCamera == null)
		{
            uiCamera = NGUITools.FindCameraForLayer(gameObject.layer);
		}
 
		mRoot = NGUITools.FindInParents<UIRoot>(gameObject);
        Init();
    }

	//--------------------------------------------------------
	// 화면 사이즈 설정
	//--------------------------------------------------------
    void Init()
    {
        // Style None leaves scale and cameras untouched.
        if (uiCamera != null && style != Style.None)
        {
			if( mTrans == null ) { mTrans = transform; }

            Rect rect = uiCamera.pixelRect;
            float width = rect.width;
            float height = rect.height;
            float ratio;

            // With a manual UIRoot, converts pixel size to UIRoot units, e.g. a 1536 pixel tall
            // screen with manualHeight 768 halves both sides; the height check avoids dividing by
            // zero or near-zero sizes.
            if (mRoot != null && !mRoot.automatic && height > 1) 
            {
                ratio = mRoot.manualHeight / height;
                width *= ratio;
                height *= ratio;
            }

            Vector3 localScale = mTrans.localScale;
			Camera[] cameras;
			int camerasLength;
			int i;

            if (style == Style.BasedOnHeight)
            {
				localScale.x = relativeSize.x * height; // 가로 사이즈 변경
				localScale.y = relativeSize.y * height; // 세로 사이즈 변경
            }
			else
			{
				if (style == Style.Both || style == Style.Horizontal)
				{
					// Sets orthographicSize on every camera in the scene, not just uiCamera.
					localScale.x = localScale.y = 1f;
					float orthographicSize = 1f / (relativeSize.x * (width));
					cameras = Camera.allCameras;
					camerasLength = cameras.Length;
					for (i = 0; i < camerasLength; i++)
					{
						cameras[i].orthographicSize = orthographicSize;
					}
				}

				if (style == Style.Both || style == Style.Vertical)
				{
					// True when the screen is taller than 2:3 in height to width, so portrait
					// screens take the wider camera size.
					bool isLargeVertical = (float)Screen.height / (float)Screen.width > 2f / 3f;

					if (isLargeVertical)
					{
						localScale.x = localScale.y = 1f;
						// Example: relativeSize.x 0.001 and width 1000 give size 1.5.
						float orthographicSize = 1.5f / (relativeSize.x * (width));

						cameras = Camera.allCameras;
                        
						camerasLength = cameras.Length;			
						for (i = 0; i < camerasLength; i++)
						{
							cameras[i].orthographicSize = orthographicSize;
						}
					}
					else
					{
						float orthographicSize = 1f;

						cameras = Camera.allCameras;

						camerasLength = cameras.Length;
						for (i = 0; i < camerasLength; i++)
						{
							cameras[i].orthographicSize = orthographicSize;
						}
					}
				}
			}

            // Writes only on change to avoid needless transform updates.
            if (mTrans.localScale != localScale)
            {
                mTrans.localScale = localScale;
            }
        }
    }
}
