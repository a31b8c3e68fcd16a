/*
 * Instantiates StaticPref on Start and marks the copy static along with its direct children.
 * Deeper descendants keep their own flag, since only one level of children is walked.
 */
using UnityEngine;

public class StaticObject : MonoBehaviour
{
    public GameObject StaticPref;
    GameObject PrefRef;
    void Start()
    {
        MakeStatic();
    }

    public void MakeStatic()
    {
        PrefRef = Instantiate(StaticPref);

        if (PrefRef.isStatic)
        {
            Debug.Log("Static = " + PrefRef.isStatic);
        }
        else
        {
            PrefRef.isStatic = true;
            Debug.Log("Static = " + PrefRef.isStatic);
        }

        for (int i = 0; i < PrefRef.transform.childCount; i++)
        {
            PrefRef.transform.GetChild(i).gameObject.isStatic = true;
        }
    }
}
