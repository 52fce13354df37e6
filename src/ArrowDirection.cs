using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Draws the aiming arrow as a row of dot planes from the ball toward the first wall hit, plus one
/// bounce segment off a side wall. Dot objects are pooled in _LineList and reused across calls.
/// </summary>
public class ArrowDirection : MonoBehaviour {

    private enum IntersectType
    {
        None,
        Left,
        Right,
        Top
    }
    //---------------------------------------------------------------------------
    private Plane _PlaneLeft;
    private Plane _PlaneRight;
    private Plane _PlaneTop;

    /// <summary>
    /// Ball position captured by InitArrow; both the raycasts and the dots start here.
    /// </summary>
    private Vector3 vStart = Vector3.zero;

    //방향 벡터
    private Vector3 Dir = Vector3.zero;
    //라인 리스트
    private List<GameObject> _LineList = new List<GameObject>();

    private List<Vector3> _PosList = new List<Vector3>();

    // Use this for initialization
    void Start () 
    {
    }

    /// <summary>
    /// Must run before Direction, because the three planes stay default-constructed until the
    /// in-game scene is current, and rays against them give meaningless hits.
    /// </summary>
    public void InitArrow(Transform pos)
    {
        vStart = pos.position;

        if( AppInstance.Instance._SceneManager != null && AppInstance.Instance._SceneManager._eCurrSceneType == eSceneType.eSceneType_InGame ){
            //땅의 최대 값, 최소 값을 구함.
            Vector3 vMin = AppInstance.Instance._SceneManager.GetScene_InGame().GetInGameBackGround().GetMin();
            Vector3 vMax = AppInstance.Instance._SceneManager.GetScene_InGame().GetInGameBackGround().GetMax();

            //만남을 판단할 최대 값을 GameDefine._MaxLine_UintFrontPos 만큼 감소 시킴.
            //이유는 GameDefine._MaxLine_UintFrontPos 거리에서 땅과의 Plane의 CCW 값이 너무 커서 
            //화살표 제한 영역을 벗어나기 때문
            vMax.z -= GameDefine._MaxLine_UintFrontPos * 0.5f;

            //평면 좌, 우, 상 을 생성
            _PlaneLeft = new Plane(new Vector3(1, 0, 0), vMin);
            // The normals face inward, so a ray from inside the field hits each wall's front side.
            _PlaneRight = new Plane(new Vector3(-1, 0, 0), vMax);
            _PlaneTop = new Plane(new Vector3(0, 0, 1), vMin);
        }
    }

    /// <summary>
    /// Skips all work when the direction is unchanged. Dir itself is never assigned in this method,
    /// so the check only matches the value Dir already holds.
    /// </summary>
    public void Direction(Vector3 dir)
    {
        //vector3는 Equals 함수로 비교함.
        if (Dir.Equals(dir))
            return;

        //화살표의 시작 위치(공의 위치) 적용.
        Vector3 vTempStart = vStart;
        
        // Holds at most two points: the first wall hit and, after a side-wall bounce, the second
        // one.
        _PosList.Clear();
        //화살표가 땅에 한번 튕기는 것을 생각해서 for 문을 0~1 총 2번 돔.
        for (int i = 0; i < 2; i++)
        {
            //Ray 생성
            Ray ray = new Ray(vTempStart, dir);

            // Nearest hit distance of this segment, starting at zero. The Top test also accepts any
            // hit while it is still zero; Left and Right only replace it when nearer or equal.
            float temp = 0;

            // Raycast writes distance even on a miss, so it is only read inside the hit branches.
            float distance = 0;
            IntersectType interType = IntersectType.None;

            //Condition section
            if (_PlaneTop.Raycast(ray, out distance ))
            {
                // The first accepted hit seeds temp, because zero would otherwise beat every real
                // distance.
                if (temp == 0 || temp >= distance)
                {
                    temp = distance;
                    interType = IntersectType.Top;
                }
            }

            if (_PlaneLeft.Raycast(ray, out distance))
            {
                if (temp >= distance)
                {
                    interType = IntersectType.Left;
                    temp = distance;
                }
            }

            if (_PlaneRight.Raycast(ray, out distance))
            {
                if (temp >= distance)
                {
                    interType = IntersectType.Right;
                    temp = distance;
                }
            }

            //편법으로 10 만큼 뺌.
            vTempStart += dir * (temp - 10.0f);

            _PosList.Add(vTempStart);

            // Only side walls reflect the ray: flipping x mirrors the direction. A Top hit or no
            // hit ends the path after one segment.
            if (interType == IntersectType.Right || interType == IntersectType.Left)
            {
                // 방향 벡터 X축값 * -1.
                // 방향 벡터 * -1 표현.
                dir.x *= -1;
            }
            else
            {
                break;
            }

        }

        CreateLine();
    }

    /// <summary>
    /// Places one dot every fMax units along each segment. A 130-unit segment gives 130/40 = 3.25,
    /// so dots land at 40, 80, 120 and 160, because the loop runs while i is below the fraction.
    /// </summary>
    public void CreateLine()
    {

        //size scale
        float fScale = 25.0f;

        //Fade min
        float fMin = 30.0f;

        //Fade max
        float fMax = 40.0f;

        // Count of dots considered in use. Every pooled dot from this index on is hidden at the
        // end.
        int Orgerder = 0;

        if (_PosList.Count > 0)
        {
            //첫 사거리의 벡터.
            Vector3 vTemp = _PosList[0];
            
            //벡터 사이의 거리 계산.
            float fDistance = Vector3.Distance(vStart, vTemp);
            
            // 동점으로 부터 첫 사거리의 미분값.
            Vector3 vDirection = (vTemp - vStart).normalized;
            
            // 생성될 오브젝트의 개수.
            float fDotLength = fDistance / fMax;
            
            //오브젝트의 개수가 float 값이므로 int로 개수를 표시할 값.
            Orgerder = (int)fDotLength;

            // The loop compares an int with a float, so a fractional remainder adds one more dot
            // past the truncated count.
            for (int i = 0; i < fDotLength; ++i)
            {
                GameObject tempObj = null;
                
                if (_LineList.Count > i)
                {
                    tempObj = _LineList[i];
                }
                else
                {
                    tempObj = Helper.CreatePlane("Object/textures/", "Dot", "Particles/Alpha Blended");
                    tempObj.transform.parent = transform;

                    tempObj.transform.localScale = new Vector3(fScale, fScale, fScale);

                    TweenScale tween = tempObj.AddComponent<TweenScale>();

                    tween.from = new Vector3(fScale, fScale, fScale);
                    tween.to = new Vector3(fMin, fMin, fMin);

                    tween.duration = 0.4f;
                    // Staggers the ping-pong start 0.2 s per dot, so the scale pulse travels along
                    // the line. The delay is only set when a dot is first created.
                    tween.delay = 0.2f * i;

                    tween.style = UITweener.Style.PingPong;

                    _LineList.Add(tempObj);
                }

                // Positions start one spacing out from vStart, so no dot sits on the ball itself.
                tempObj.transform.position = vStart + vDirection * (i + 1) * fMax;

                tempObj.SetActive(true);
            }

            if (_PosList.Count > 1)
            {
                Vector3 vTempSecond = _PosList[1];

                fDistance = Vector3.Distance(vTemp, vTempSecond);

                vDirection = Vector3.Normalize(vTempSecond - vTemp);

                float fDotLengthSecond = fDistance / fMax;
                
                // Dots on the second segment are indexed after the first segment's truncated count
                // in the pool.
                Orgerder = (int)(fDotLength + fDotLengthSecond);

                for (int i = 0; i < fDotLengthSecond; ++i)
                {
                    GameObject tempObj = null;

                    // Compared against the float count, while the index below uses the truncated
                    // int count.
                    if (_LineList.Count > i + fDotLength)
                    {
                        tempObj = _LineList[i + (int)fDotLength];
                    }
                    else
                    {
                        tempObj = Helper.CreatePlane("Object/textures/", "Dot", "Particles/Alpha Blended");
                        tempObj.transform.parent = transform;

                        tempObj.transform.localScale = new Vector3(fScale, fScale, fScale);

                        TweenScale tween = tempObj.AddComponent<TweenScale>();

                        tween.from = new Vector3(fScale, fScale, fScale);
                        tween.to = new Vector3(fMin, fMin, fMin);

                        tween.duration = 0.4f;
                        tween.delay = 0.2f * (i + fDotLength);

                        tween.style = UITweener.Style.PingPong;

                        _LineList.Add(tempObj);
                    }

                    tempObj.transform.position = vTemp + vDirection * (i + 1) * fMax;

                    tempObj.SetActive(true);
                }
            }
        }

        //사용하지 않는 레이져 데이이들 false 처리
        if (_LineList.Count > Orgerder)
        {
            // Hides the leftover pooled dots from an earlier, longer aim instead of destroying
            // them.
            for( int i = Orgerder, max = _LineList.Count; i < max; ++i )
            {
                _LineList[i].SetActive(false);
            }
        }
    }
}
