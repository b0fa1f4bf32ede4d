using System;
namespace SLua
{
	/// <summary>
	/// The attribute argument is passed to the LuaBinder attribute; SLua uses it to order this
	/// binder against other binder classes, so changing it moves when these registrations run
	/// relative to other binder lists.
	/// </summary>
	[LuaBinder(3)]
	public class BindCustom
	{
		/// <summary>
		/// Each entry takes the native Lua state pointer and registers one wrapped type into it.
		/// The array order is the call order, so a type whose registration refers to another
		/// registered type should stay after it.
		/// </summary>
		public static Action<IntPtr>[] GetBindList()
		{
			// A generated wrapper that is not listed here is never registered, so scripts cannot
			// reach that type. Listing a type twice registers it twice into the same state.
			Action<IntPtr>[] list= {
				Lua_iTween.reg,
				Lua_iTween_EaseType.reg,
				Lua_DragonBones_Animation.reg,
				Lua_DragonBones_Tools.reg,
				Lua_DragonBones_EventObject.reg,
				Lua_DragonBones_UnityArmatureComponent.reg,
				Lua_ITweenAlpha.reg,
				Lua_ITweenPosition.reg,
				Lua_ITweenScale.reg,
				Lua_PoolManager.reg,
				Lua_RadarAnim.reg,
				Lua_AddBloodEffectMono.reg,
				Lua_AutoHideOrDestroyEffect.reg,
				Lua_ButtonEventListener.reg,
				Lua_ComponentData.reg,
				Lua_CureBloodLinkMono.reg,
				Lua_DragEvent.reg,
				Lua_DragMon.reg,
				Lua_DragToPoint.reg,
				Lua_KeyFrameData.reg,
				Lua_FaSheBingDuMono.reg,
				Lua_FollowMono.reg,
				Lua_GridCellMgr.reg,
				Lua_HighLightMono.reg,
				Lua_ImageWithHole.reg,
				Lua_ItemBehavior.reg,
				Lua_ITweenDial.reg,
				Lua_MouseEventMono.reg,
				Lua_RenderItem.reg,
				Lua_RotationMono.reg,
				Lua_SlowDownLinkMono.reg,
				Lua_SortingOrderMono.reg,
				Lua_SpriteAtlasMono.reg,
				Lua_SuckBloodLinkMono.reg,
				Lua_UIEventListener.reg,
				Lua_SpriteAtlasTools.reg,
				Lua_BezierMove.reg,
				Lua_CooldownUpdate.reg,
				Lua_FlashLight.reg,
				Lua_GoldFishEffect.reg,
				Lua_GoldFlyEffect.reg,
				Lua_HelperTools.reg,
				Lua_PListMono.reg,
				Lua_PListMonoSpriteRender.reg,
				Lua_PListSimpleSpriteRender.reg,
				Lua_BarcodeCam.reg,
				Lua_QuanoRia_MaterialTools.reg,
				Lua_SkillCooldownUpdate.reg,
				Lua_Timekeeping.reg,
				Lua_UtilTools.reg,
				Lua_BattleManager.reg,
				Lua_BigNumber.reg,
				Lua_BulletBoomSys.reg,
				Lua_BuffData.reg,
				Lua_BuffSys.reg,
				Lua_BulletSys.reg,
				Lua_ChildAirBulletData.reg,
				Lua_ChildAirBulletManager.reg,
				Lua_ChildAirPlainData.reg,
				Lua_SkillBulletData.reg,
				Lua_SkillBulletSys.reg,
				Lua_SkillExplodeData.reg,
				Lua_SliverCoinManager.reg,
				Lua_VirusData.reg,
				Lua_VirusSys.reg,
				Lua_ClientDefine.reg,
				Lua_GameText.reg,
				Lua_effect_EffectManager.reg,
				Lua_effect_EffectObject.reg,
				Lua_ConfigDataMgr.reg,
				Lua_GameDataMgr.reg,
				Lua_ShopData.reg,
				Lua_EventManager_DelegateType.reg,
				Lua_EventManager_EventSystem.reg,
				Lua_EventManager_EventID.reg,
				Lua_EventManager_EventMultiArgs.reg,
				Lua_EventManager_UIEventCachePool.reg,
				Lua_EventManager_UIEventID.reg,
				Lua_JARUtilTools.reg,
				Lua_UnityEngine_UI_LoopScrollRect.reg,
				Lua_UnityEngine_UI_LoopVerticalScrollRect.reg,
				Lua_FastAction_FastMove.reg,
				Lua_FastAction_FastMoveManager.reg,
				Lua_asset_AssetManager.reg,
				Lua_PreloadCacheResources.reg,
				Lua_UnpackResources.reg,
				Lua_player_ModelDelegate.reg,
				Lua_player_Model.reg,
				Lua_RewardAdSdk_STUB.reg,
				Lua_Scene_GameSceneManager.reg,
				Lua_Scene_StartUpScene.reg,
				Lua_sdk_SDKManager.reg,
				Lua_sound_QuanoRia_SoundEffect.reg,
				Lua_UI_Controller_ControllerBase.reg,
				Lua_UI_Controller_UILevel.reg,
				Lua_UI_Controller_UIDepth.reg,
				Lua_UI_Controller_UIManager.reg,
				Lua_sluaAux_luaMonoBehaviour.reg,
				Lua_sluaAux_luaProtobuf.reg,
				Lua_sluaAux_luaSvrManager.reg,
				Lua_System_Collections_Hashtable.reg,
				Lua_System_Collections_Generic_List_1_int.reg,
				Lua_System_Collections_Generic_Dictionary_2_int_string.reg,
				Lua_System_String.reg,
			};

			// A new array is built on every call, so callers may change the returned list without
			// affecting later calls.
			return list;
		}
	}
}
