using UnityEngine;

/// <summary>
/// A passenger's animation: ClipNum is handed to its Animator as the clip to play.
/// </summary>
[RequireComponent(typeof(Animator))]
public class SinglePlayer : MonoBehaviour
{
    public int ClipNum;
    Animator m_Animator;

    void Awake()
    {
        m_Animator = GetComponent<Animator>();
    }

    void Update()
    {
        m_Animator.SetInteger("ClipNum", ClipNum);
    }
}
