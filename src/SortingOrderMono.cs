/*
 * Sets the sorting order of this object's Canvas, or else of all its child renderers, to a base
 * canvas's order plus an offset. The inspector Level is applied in Start, and SetOffset switches
 * to a value set from code. Init registers once with the nearest luaMonoBehaviour above. The base
 * canvas is found once and cached, and later calls read its current sortingOrder.
 */
using sluaAux;
using UnityEngine;

[DisallowMultipleComponent]
[SLua.CustomLuaClass]
public class SortingOrderMono : MonoBehaviour
{
    public enum Level
    {
        Bottom = -2,
        Down = -1,
        Middle = 0,
        Up = 1,
        Top = 2,
        /// <summary>
        /// Start skips the enum when it holds this value, so an order set through SetOffset is not
        /// overwritten.
        /// </summary>
        SetByCode = 100,
    }

    public Level offset;

    private int iOffset;

    private Canvas wincanvas;

    private bool bInit;

    /// <summary>
    /// Returns the existing component or adds one, and the class allows only one per object.
    /// </summary>
    public static SortingOrderMono Get(GameObject go)
    {
        SortingOrderMono mono = go.GetComponent<SortingOrderMono>();
        if (mono == null)
            return go.AddComponent<SortingOrderMono>();

        return mono;
    }

    private void Init()
    {
        // Awake and UpdateOffset both call this, and the flag limits AddSortOrderMono to one call
        // per component.
        if (bInit)
            return;

        bInit = true;
        
        // 自动添加父节点luaMonoBehaviour
        var luaMono = base.gameObject.GetComponentInParent<luaMonoBehaviour>();
        if (luaMono)
        {
            luaMono.AddSortOrderMono(this);
        }
    }

    void Awake()
    {
        Init();
    }

    void Start()
    {
        if (offset != Level.SetByCode)
        {
            iOffset = (int)offset;
            Reset();
        }
    }

    private void OnDestroy()
    {
        wincanvas = null;
    }

    public void Reset()
    {
        UpdateOffset(iOffset, null);
    }

    public void SetOffset(int toOffset, GameObject parent)
    {
        offset = Level.SetByCode;
        UpdateOffset(toOffset, parent);
    }

    void UpdateOffset(int toOffset, GameObject parent)
    {
        Init();
        if (base.gameObject == null)
            return;

        iOffset = toOffset;
        int order = 0;

        // Once a canvas is cached, later parent arguments are ignored. With a base order of 10 and
        // Level.Up, the result is 11.
        if (wincanvas)
        {
            order = wincanvas.sortingOrder;
        }
        else
        {
            if(parent)
                wincanvas = parent.GetComponent<Canvas>();

            // The fallback is a Canvas on the nearest luaMonoBehaviour's object, which can be this
            // one. If none is found, order stays 0 and the offset alone is used.
            if (wincanvas == null)
            {
                luaMonoBehaviour rootLuaMono = base.gameObject.GetComponentInParent<luaMonoBehaviour>();
                if (rootLuaMono)
                    wincanvas = rootLuaMono.gameObject.GetComponent<Canvas>();
            }

            if (wincanvas)
                order = wincanvas.sortingOrder;
        }

        // An own Canvas takes priority and the renderers below are left alone. overrideSorting
        // lets its sortingOrder differ from the parent canvas.
        Canvas canvas = base.gameObject.GetComponent<Canvas>();
        if(canvas)
        {
            canvas.overrideSorting = true;
            canvas.sortingOrder = order + iOffset;
            return;
        }

        // Inactive children are included. Particle, mesh, skinned and trail renderers are all
        // Renderer types, so each ends with the same order + iOffset.
        ParticleSystem[] systems = base.gameObject.GetComponentsInChildren<ParticleSystem>(true);
        foreach (ParticleSystem s in systems)
        {
            s.GetComponent<Renderer>().sortingOrder = order + iOffset;
        }

        Renderer[] renders = base.gameObject.GetComponentsInChildren<Renderer>(true);
        foreach (var item in renders)
        {
            item.sortingOrder = order + iOffset;
        }

        MeshRenderer[] meshes = base.gameObject.GetComponentsInChildren<MeshRenderer>(true);
        foreach (var item in meshes)
        {
            item.sortingOrder = order + iOffset;
        }

        SkinnedMeshRenderer[] skins = base.gameObject.GetComponentsInChildren<SkinnedMeshRenderer>(true);
        foreach (var item in skins)
        {
            item.sortingOrder = order + iOffset;
        }

        TrailRenderer[] trails = base.gameObject.GetComponentsInChildren<TrailRenderer>(true);
        foreach (var item in trails)
        {
            item.sortingOrder = order + iOffset;
        }
    }
}
