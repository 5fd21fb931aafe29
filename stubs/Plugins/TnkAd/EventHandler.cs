// Stand-in for the Tnk ad SDK's TnkAd.EventHandler: the component a game subclasses for the ad callbacks;
// no ad ever loads here, so none of them is called.
using UnityEngine;

namespace TnkAd
{
    public class EventHandler : MonoBehaviour
    {
        public virtual void onVideoCompleted(bool skipped) { }
        public virtual void onReturnQueryPoint(int point) { }
        public virtual void onReturnPurchaseItem(long curPoint, long seqId) { }
        public virtual void onReturnQueryPublishState(int state) { }
        public virtual void onClose(int type) { }
        public virtual void onFailure(int errCode) { }
        public virtual void onLoad() { }
        public virtual void onShow() { }
    }
}
