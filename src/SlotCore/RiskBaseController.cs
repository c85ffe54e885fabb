/*
 * Shared base for the risk games. It stores the game type and scene name, takes the parent
 * transform from the SlotView passed in, and instantiates the game's prefab there for subclasses.
 */
namespace SlotCore
{
    using System;
    using UnityEngine;
    using UnityEngine.UI;

    public class RiskBaseController : IRiskGame
    {
        protected RiskGame _type;

        protected string _NameBaseGame;

        protected bool loadResources;

        protected SlotView _slotView;

        protected Transform parentView;

        public virtual void Show (int countMonet, Action < int > closeView)
        {
        }

        public virtual void Initialization (RiskGame type, string NameBaseGame, params object [] list)
        {
            _type = type;

            _NameBaseGame = NameBaseGame;

            // The first extra argument must be a SlotView; otherwise only an error is logged, and
            // _slotView and parentView stay null.
            if (list.Length < 1 || list [0] as SlotView == null)
            {
                Debug.LogError("[RiskBaseController] Not found SlotView");
            } else
            {
                _slotView = list [0] as SlotView;

                parentView = _slotView.parentRiskView;
            }
        }

        public virtual void DisposeConntroller ()
        {

        }

        protected T GetView < T > ()
        {
            GameObject PrefabRiskCard = ResourcesManager.Instance.GetRiskGame (_type);

            Transform UIView = MonoBehaviour.Instantiate(PrefabRiskCard, parentView).transform;

            // Scale and position are reset so the new view sits at the parent's origin at unit
            // size.
            UIView.localScale = new Vector3(1f, 1f, 1f);

            UIView.localPosition = Vector3.zero;

            return UIView.GetComponent < T > ();
        }
    }
}
