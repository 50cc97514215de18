/*
 * Cycles the object's material through materials, moving to the next one every second frame and
 * wrapping back to the first.
 */
using UnityEngine;
using System.Collections;

public class MaterialChange : MonoBehaviour
{
    public Material[] materials;
    private int ChangeTimer;
    private int MatCount;

    void Start ()
    {
	}
	
	void Update ()
    {
        // ChangeTimer alternates between 0 and 1, so a material is set on every other Update.
        if(ChangeTimer == 0)
        {
            if (MatCount >= materials.Length) MatCount = 0;
            gameObject.renderer.material = materials[MatCount];
            MatCount++;
        }
        ChangeTimer++;
        if (ChangeTimer == 2) ChangeTimer = 0;
        
	}
    IEnumerator SetMatChange()
    {
        int i = 0;
        while(true)
        {
            if (i >= materials.Length) i = 0;
            gameObject.renderer.material = materials[i];
            i++;
            yield return 0;
            yield return 0;
        }
    }
}
