/*
 * Destroys its object after the longest ParticleSystem duration found on it or any descendant,
 * counting only durations below ten seconds (exactly ten is skipped); if none qualify, the delay
 * stays zero.
 */
using UnityEngine;

public class EffectAutoDestroy : MonoBehaviour
{
    private float m_DeadTime=0;
    private float m_maxTime = 10;
	void Start () 
    {
       OnFindChidDeadTime(transform);

       Destroy(this.gameObject, m_DeadTime);
	}

    void OnFindChidDeadTime(Transform inTransform)
    {
        ParticleSystem particleSystem=inTransform.gameObject.GetComponent<ParticleSystem>();
        if (particleSystem!=null&&particleSystem.duration > m_DeadTime && particleSystem.duration < m_maxTime)
        {
            m_DeadTime = particleSystem.duration;
        }

        for (int i = 0; i < inTransform.childCount; i++)
        {
            OnFindChidDeadTime(inTransform.GetChild(i).transform);
        }
    }

}
