using System.Collections.Generic;
using UnityEngine;

namespace sluaAux
{
    /// <summary>
    /// A Lua window's root component: the SortingOrderMonos under it register here, and it applies
    /// their sorting orders again when the window is shown.
    /// </summary>
    public class luaMonoBehaviour : MonoBehaviour
    {
        private List<SortingOrderMono> _sortOrderMonos = new List<SortingOrderMono>();

        public void AddSortOrderMono(SortingOrderMono mono)
        {
            if (!_sortOrderMonos.Contains(mono))
            {
                _sortOrderMonos.Add(mono);
            }
        }

        void OnEnable()
        {
            _sortOrderMonos.RemoveAll(m => m == null);
            foreach (SortingOrderMono mono in _sortOrderMonos)
            {
                mono.Reset();
            }
        }
    }
}
