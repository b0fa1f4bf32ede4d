/*
 * Repositions and rescales parts of a UI hierarchy once, at Start, based on the root
 * RectTransform's height, so a layout built for a height of 1136 adapts to taller screens. The
 * height is mapped linearly, using 1136 and 1280 as reference points, onto the anchored Y of three
 * panels and onto the X scale of several mask children. Particle objects under the spin branches
 * instead get fixed scale factors multiplied by the root's own local scale. Every child is located
 * by a hard-coded path, so renaming or moving one in the hierarchy stops this script at that
 * point.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 水果机等比例缩放 
/// </summary>
public class FruitAdjust : MonoBehaviour {

    /// <summary>
    /// Runs once before the first frame, so the canvas height is read a single time; a later
    /// resolution change does not redo this layout.
    /// </summary>
    void Start()
    {       //以1136为基础高度进行调整
        RectTransform root = transform.GetComponent<RectTransform>();
        // The root's local scale per axis is kept so it can be multiplied into the particle scale
        // constants below, which makes those scales follow however the root itself is scaled.
        float rootX = root.localScale.x;
        float rootY = root.localScale.y;
        float rootZ = root.localScale.z;
        Debug.LogError("rootX = " + rootX + " rootY = " + rootY +"rootZ =" + rootZ);
        // Transform.Find returns null for a missing path, and the chained GetComponent call then
        // throws, which ends the rest of Start.
        RectTransform bot = transform.Find("bot").GetComponent<RectTransform>();
        RectTransform botLeft = transform.Find("bottomleft").GetComponent<RectTransform>();
        RectTransform container = transform.Find("Container").GetComponent<RectTransform>();
        // The Default values are the anchored Y positions at height 1136; the Low values are the
        // positions at height 1280.
        float botDefaultHeight = -571f;
        float botLeftDefaultHeight = -399f;
        float containerDefaultHeight = -537f;
        float botLowHeight = -645f;
        float botLeftLowHeight = -375f;
        float containLowHeight = -567f;
        float canvasHeight = root.sizeDelta.y;
        // Each ratio is the change in Y per pixel of extra height across the 144-pixel span from
        // 1136 to 1280: for bot it is (-645 - -571) / 144 ≈ -0.514, for bottomleft 24 / 144 ≈
        // 0.167, and for Container -30 / 144 ≈ -0.208.
        float ratioHigh = (botLowHeight - botDefaultHeight) / (1280f - 1136f);
        float ratioLeft = (botLeftLowHeight - botLeftDefaultHeight) / (1280f - 1136f);
        float ratioContain = (containLowHeight - containerDefaultHeight) / (1280f - 1136f);
        // This is linear interpolation with no clamping. At height 1208, bot gets 72 × -0.514 +
        // -571 ≈ -608; at 1280 it lands exactly on -645. Heights below 1136 or above 1280
        // extrapolate past the two reference points.
        float botResult = (canvasHeight - 1136f) * ratioHigh + botDefaultHeight;
        float botLeftResult = (canvasHeight - 1136f) * ratioLeft + botLeftDefaultHeight;
        float containerResult = (canvasHeight - 1136f) * ratioContain + containerDefaultHeight;
        // Only Y is changed; each panel keeps its authored anchored X.
        bot.anchoredPosition = new Vector2(bot.anchoredPosition.x, botResult);
        botLeft.anchoredPosition = new Vector2(botLeft.anchoredPosition.x, botLeftResult);
        container.anchoredPosition = new Vector2(container.anchoredPosition.x, containerResult);


        //截取左右上角图片比例 适用于buyspin
        Debug.LogError("expandHeight == " + canvasHeight);
        RectTransform lszhuaizhu = transform.Find("bot/spin/auto/zidonghuxi/ParticleSystem1").GetComponent<RectTransform>();
        RectTransform lsyjiaobang = transform.Find("bot/spin/auto/zidonghuxi/ParticleSystem2").GetComponent<RectTransform>();
        RectTransform lsgood = transform.Find("bot/spin/auto/zidonghuxi/zidonghuxi").GetComponent<RectTransform>();
        //缩放ratioHigh = 1080 /1280 xy *0.8 z*0.8
        lszhuaizhu.localScale = new Vector3(16.853193f * rootX, 12.966549f * rootY, 12.966549f * rootZ);
        // The negative X mirrors this object horizontally against its sibling, with the same
        // magnitude.
        lsyjiaobang.localScale = new Vector3(-16.853193f * rootX, 12.966549f * rootY, 12.966549f * rootZ);
        lsgood.localScale = new Vector3(10.989654f * rootX, 12.837291f * rootY, 10.838165f * rootZ);
       
        // The free branch gets the same three scales as the auto branch.
        RectTransform lszhuaizhu1 = transform.Find("bot/spin/free/zidonghuxi/ParticleSystem1").GetComponent<RectTransform>();
        RectTransform lsyjiaobang1 = transform.Find("bot/spin/free/zidonghuxi/ParticleSystem2").GetComponent<RectTransform>();
        RectTransform lsgood1 = transform.Find("bot/spin/free/zidonghuxi/zidonghuxi").GetComponent<RectTransform>();
        lszhuaizhu1.localScale = new Vector3(16.853193f * rootX, 12.966549f * rootY, 12.966549f * rootZ);
        lsyjiaobang1.localScale = new Vector3(-16.853193f * rootX, 12.966549f * rootY, 12.966549f * rootZ);
        lsgood1.localScale = new Vector3(10.989654f * rootX, 12.837291f * rootY, 10.838165f * rootZ);


        // Five particle objects under the free branch; the fourth and fifth share one uniform
        // factor on all axes.
        RectTransform lssjchaimetheme = transform.Find("bot/spin/free/mianfeicishu/ParticleSystem1").GetComponent<RectTransform>();
        RectTransform lssjchaipopup = transform.Find("bot/spin/free/mianfeicishu/ParticleSystem2").GetComponent<RectTransform>();
        RectTransform lssjfood = transform.Find("bot/spin/free/mianfeicishu/ParticleSystem3").GetComponent<RectTransform>();
        RectTransform lssjxiaoficon = transform.Find("bot/spin/free/mianfeicishu/ParticleSystem4").GetComponent<RectTransform>();
        RectTransform lssjboyichip = transform.Find("bot/spin/free/mianfeicishu/ParticleSystem5").GetComponent<RectTransform>();
        lssjchaimetheme.localScale = new Vector3(16.853193f * rootX, 12.966549f * rootY, 12.966549f * rootZ);
        lssjchaipopup.localScale = new Vector3(-16.853193f * rootX, 12.966549f * rootY, 12.966549f * rootZ);
        lssjfood.localScale = new Vector3(10.954666f * rootX, 12.966549f * rootY, 12.966549f * rootZ);
        lssjxiaoficon.localScale = new Vector3(13.866666f * rootX, 13.866666f * rootY, 13.866666f * rootZ);
        lssjboyichip.localScale = new Vector3(13.866666f * rootX, 13.866666f * rootY, 13.866666f * rootZ);

        // Applies the same five scales as the free branch to the normal branch's matching nodes.
        RectTransform lsymchaimetheme = transform.Find("bot/spin/normal/mianfeicishu/ParticleSystem1").GetComponent<RectTransform>();
        RectTransform lsymchaipopup = transform.Find("bot/spin/normal/mianfeicishu/ParticleSystem2").GetComponent<RectTransform>();
        RectTransform lsymfood = transform.Find("bot/spin/normal/mianfeicishu/ParticleSystem3").GetComponent<RectTransform>();
        RectTransform lsymxiaoficon = transform.Find("bot/spin/normal/mianfeicishu/ParticleSystem4").GetComponent<RectTransform>();
        RectTransform lsymboyichip = transform.Find("bot/spin/normal/mianfeicishu/ParticleSystem5").GetComponent<RectTransform>();
        lsymchaimetheme.localScale = new Vector3(16.853193f * rootX, 12.966549f * rootY, 12.966549f * rootZ);
        lsymchaipopup.localScale = new Vector3(-16.853193f * rootX, 12.966549f * rootY, 12.966549f * rootZ);
        lsymfood.localScale = new Vector3(10.954666f * rootX, 12.966549f * rootY, 12.966549f * rootZ);
        lsymxiaoficon.localScale = new Vector3(13.866666f * rootX, 13.866666f * rootY, 13.866666f * rootZ);
        lsymboyichip.localScale = new Vector3(13.866666f * rootX, 13.866666f * rootY, 13.866666f * rootZ);

        //跳跳水果机解密成功动画比例
        //3.澳门  280*368*1.017倍*1.06倍  273*367*0.986倍*1.005倍
        float fromX3 = 0.933f;
        float fromY3 = 0.998f;
        float toX3 = 0.860f;
        float toY3 = 0.86f;
        // This is the same unclamped linear mapping as the panel positions, written as a fraction
        // of the 144-pixel span. At 1136, X is 0.933; at 1280 it is 0.860; at 1208 it is 0.933 +
        // 0.5 × -0.073 ≈ 0.897.
        float aomenX = (canvasHeight - 1136f) / 144f * (toX3 - fromX3) + fromX3;
        float aomenY = (canvasHeight - 1136f) / 144f * (toY3 - fromY3) + fromY3;

        Transform spritmask_enough_bottomspin = transform.Find("Container/topbg/mianfei/jiemi_mianfei_light/k_lizi/k_lizi2");
        // Only the X scale is overwritten, and Y and Z keep their authored values. aomenX goes to
        // k_lizi2 and aomenY to k_l, each as that object's X scale.
        spritmask_enough_bottomspin.localScale = new Vector3(aomenX, spritmask_enough_bottomspin.localScale.y, spritmask_enough_bottomspin.localScale.z);
        Transform spritmask_enough_bottomspin1 = transform.Find("Container/topbg/mianfei/jiemi_mianfei_light/k_lizi/k_l");
        spritmask_enough_bottomspin1.localScale = new Vector3(aomenY, spritmask_enough_bottomspin1.localScale.y, spritmask_enough_bottomspin1.localScale.z);

        //1.成都 420*600*1.017*1.06→372*600*1.005倍0.986
        float fromX = 1.1875f;
        float fromY = 1.2065f;
        float toX = 1.12f;
        float toY = 1.12f;
        // Both values reach 1.12 at height 1280, starting from 1.1875 and 1.2065 at 1136.
        float chengduX = (canvasHeight - 1136f) / 144f * (toX - fromX) + fromX;
        float chengduY = (canvasHeight - 1136f) / 144f * (toY - fromY) + fromY;
        Transform spritmask_enough_bottomspin1_1 = transform.Find("Container/topbg/mianfei/jiemi_mianfei_light/k_lizi (1)/k_lizi2");
        spritmask_enough_bottomspin1_1.localScale = new Vector3(chengduX, spritmask_enough_bottomspin1_1.localScale.y, spritmask_enough_bottomspin1_1.localScale.z);
        Transform spritmask_enough_bottomspin1_11 = transform.Find("Container/topbg/mianfei/jiemi_mianfei_light/k_lizi (1)/k_l");
        spritmask_enough_bottomspin1_11.localScale = new Vector3(chengduY, spritmask_enough_bottomspin1_11.localScale.y, spritmask_enough_bottomspin1_11.localScale.z);

        //2.深圳  320*584*1.017*1.06→272*583*1.005*0.986
        float fromX2 = 0.964f;
        float fromY2 = 1.02f;
        float toX2 = 0.87f;
        float toY2 = 0.87f;
        float shenzhenX = (canvasHeight - 1136f) / 144f * (toX2 - fromX2) + fromX2;
        float shenzhenY = (canvasHeight - 1136f) / 144f * (toY2 - fromY2) + fromY2;
        Transform spritmask_enough_bottomspin2 = transform.Find("Container/topbg/mianfei/jiemi_mianfei_light/k_lizi (2)/k_lizi2");
        spritmask_enough_bottomspin2.localScale = new Vector3(shenzhenX, spritmask_enough_bottomspin2.localScale.y, spritmask_enough_bottomspin2.localScale.z);
        Transform spritmask_enough_bottomspin2_11 = transform.Find("Container/topbg/mianfei/jiemi_mianfei_light/k_lizi (2)/k_l");
        spritmask_enough_bottomspin2_11.localScale = new Vector3(shenzhenY, spritmask_enough_bottomspin2_11.localScale.y, spritmask_enough_bottomspin2_11.localScale.z);

        //2.太子  285*442*1.017*1.06→243*442*1.04倍0.998
        float fromX5 = 1.03f;
        float fromY5 = 1.04f;
        float toX5 = 0.94f;
        float toY5 = 0.94f;
        float taiziX = (canvasHeight - 1136f) / 144f * (toX5 - fromX5) + fromX5;
        float taiziY = (canvasHeight - 1136f) / 144f * (toY5 - fromY5) + fromY5;
        Transform spritmask_enough_bottomspin3 = transform.Find("Container/topbg/mianfei/jiemi_mianfei_light/k_lizi (3)/k_lizi2");
        spritmask_enough_bottomspin3.localScale = new Vector3(taiziX, spritmask_enough_bottomspin3.localScale.y, spritmask_enough_bottomspin3.localScale.z);
        Transform spritmask_enough_bottomspin3_11 = transform.Find("Container/topbg/mianfei/jiemi_mianfei_light/k_lizi (3)/k_l");
        spritmask_enough_bottomspin3_11.localScale = new Vector3(taiziY, spritmask_enough_bottomspin3_11.localScale.y, spritmask_enough_bottomspin3_11.localScale.z);
    }

}
