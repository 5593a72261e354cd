/*
 * Whenever ChangeTexture is called, it puts one normal map and one albedo texture on two
 * materials, the albedo alone on the outer crust material, and a separate texture on the inner
 * crust.
 */
using UnityEngine;


public class ChangeTex : MonoBehaviour
{
    public Texture normalmap;
    public Texture albedomap;
    public Texture crust_Tex;
    public Material mat;
    public Material mat_Fade;
    public Material crust_In;
    public Material crust_Out;

   

    public void ChangeTexture()
    {    
        mat.SetTexture("_DetailNormalMap", normalmap);
        mat.SetTexture("_MainTex", albedomap);

        mat_Fade.SetTexture("_DetailNormalMap", normalmap);
        mat_Fade.SetTexture("_MainTex", albedomap);

        crust_Out.SetTexture("_MainTex", albedomap);
        crust_In.SetTexture("_MainTex",crust_Tex);
    }
}
