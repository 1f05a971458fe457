using UnityEngine;

public class SelfRaycast2D : MonoBehaviour
{
    //자기 위치의 가장 앞 collider가 자신이면 참 (가리는 것이 없음)
    public bool Test()
    {
        Collider2D theHit = Physics2D.OverlapPoint(transform.position);
        return theHit && theHit.gameObject == gameObject;
    }
}
