/*
 * Plain Lua-exposed data record for one skill explosion, holding its id, state, timing, type,
 * sprite renderer, speed, power, radius and transform, with no behaviour of its own.
 */
using System;
using UnityEngine.Assertions;
using DG.Tweening;
using UnityEngine;
using LitJson;

namespace GameProg {
    [SLua.CustomLuaClass]
    public class SkillExplodeData {
        public int id;
        public int state;
        public int lasttime;
        public int Type;
        public float passtime = 0;
        public bool isUpdate = false;
        public PListMonoSpriteRender pListMonoSpriteRender;
        public float speed;
        public BigNumber power;
        public float radius;
        public Transform obj;
    }
}
