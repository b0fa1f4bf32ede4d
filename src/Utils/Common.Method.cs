/*
 * Lays out a BigNumber as a centred row of sprites: up to three integer digits, an optional dot
 * and decimal digit, and an optional unit letter, scaled to fit a target width. InitNumSprite
 * fills a static character-to-sprite table from an atlas, and ShowBlood looks up every shown
 * character in it, so InitNumSprite must run first.
 */
using SLua;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace Utils{
    public partial class UtilTools{
        public class BloodText {
            public Transform number;

            public SpriteRenderer hundreds;
            public SpriteRenderer tens;
            public SpriteRenderer ones;
            public SpriteRenderer dot;
            public SpriteRenderer Decimal;
            public SpriteRenderer unit;
            /// <summary>
            /// The row is scaled toward 1.5 × 0.6 units wide, and the scale is never above 1.
            /// </summary>
            const float MaxWidth = 1.5f;
            const float NormalScale = 0.6f;
            const float MaxScale = 1f;

            /// <summary>
            /// Static, so it is shared by every BloodText; the keys are '0'–'9' and 'A'–'Z'.
            /// </summary>
            public static Dictionary<char, Sprite> _dicNumSprite = new Dictionary<char, Sprite>();

            public static void InitNumSprite(UnityEngine.U2D.SpriteAtlas atlas) {
                // Clearing first lets a second call work, because Dictionary.Add throws on
                // duplicate keys.
                _dicNumSprite.Clear();
                for (int i = '0'; i < '9' + 1; i++) {
                    var t = (char)i;
                    // Each sprite is fetched by its one-character name, for example "7".
                    _dicNumSprite.Add(t, atlas.GetSprite(t.ToString()));
                }
                for (int i = 'A'; i < 'Z' + 1; i++) {
                    var t = (char)i;
                    _dicNumSprite.Add(t, atlas.GetSprite(t.ToString()));
                }
            }

            public void ShowBlood(BigNumber blood) {
                List<SpriteRenderer> list = new List<SpriteRenderer>();

                ones.sprite = _dicNumSprite[blood.ones_place];
                // Drops leading zeros: tens is hidden only when hundreds is also '0', so 105 shows
                // all three digits; ones always shows.
                if (blood.hundreds_place == '0') {
                    hundreds.sprite = null;
                    if (blood.tens_place == '0') {
                        tens.sprite = null;
                    } else {
                        tens.sprite = _dicNumSprite[blood.tens_place];
                        list.Add(tens);
                    }
                } else {
                    hundreds.sprite = _dicNumSprite[blood.hundreds_place];
                    tens.sprite = _dicNumSprite[blood.tens_place];
                    list.Add(hundreds);
                    list.Add(tens);
                }
                list.Add(ones);
                // A '0' decimal digit hides both the dot and the decimal sprite.
                if (blood.decimal_place == '0') {
                    dot.gameObject.SetActive(false);
                    Decimal.sprite = null;
                } else {
                    dot.gameObject.SetActive(true);
                    Decimal.sprite = _dicNumSprite[blood.decimal_place];

                    list.Add(dot);
                    list.Add(Decimal);
                }
                // The unit sprite comes from the first character of num2Unit[blood.unit], and only
                // when unit is above 0.
                if (blood.unit>0){
                    unit.sprite = _dicNumSprite[num2Unit[blood.unit][0]];
                    list.Add(unit);
                }else{
                    unit.sprite = null;
                }

                var x = 0f;
                var total = 0f;
                for (int i = 0; i < list.Count; i++) {
                    total += list[i].sprite.bounds.size.x;
                }
                // With widths 0.4, 0.4 and 0.2 the total is 1.0, so x starts at −0.5 and the
                // centres land at −0.3, 0.1 and 0.4.
                x = -(total / 2);
                for (int i = 0; i < list.Count; i++) {
                    var center = x + list[i].sprite.bounds.size.x / 2;
                    list[i].transform.localPosition = new Vector3(center, list[i].transform.localPosition.y, list[i].transform.localPosition.z);
                    x = center + list[i].sprite.bounds.size.x / 2;
                }
                // A total width of 1.0 gives 1.5/1.0 × 0.6 = 0.9; a total of 0.5 gives 1.8, which
                // is capped to 1.
                var scale = (MaxWidth / total)* NormalScale;
                scale = scale > MaxScale ? MaxScale : scale;
                number.localScale = new Vector2(scale,scale);
            }
        }
    }   
}
