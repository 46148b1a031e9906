/*
 * Paged scroll list for NGUI: items added to PageScrollView go into PageContainer children, and
 * the view's own items are the pages. A new page starts whenever the current one holds
 * itemCountPerPage items. Recenter runs on enable and after each drag: it picks the page nearest a
 * point inside the panel and may step to a neighbour when the drag passed nextPageThreshold.
 * CenterOn then springs the panel to that page, updates the current page index and raises
 * OnPageChanged when it changes.
 */
using UnityEngine;
using System.Collections.Generic;

public class PageItem : PoolViewShowItem
{
    public PageContainer parent;
}


public class PageContainer : PoolViewItem
{
    public int page;

    private int expandCount = 0;

    public override void AsynAdd<T>(System.Action<PoolViewItem,T> onComplete)
    {
        // Counted before the asynchronous add starts and released in its callback, so ItemCount
        // includes loads still in flight.
        expandCount++;
        base.AsynAdd<T>(delegate(PoolViewItem arg1, T arg2) {
            expandCount--;
            if (onComplete != null)
                onComplete(arg1, arg2);
        });
    }

    public override int ItemCount
    {
        get
        {
            // Example: 3 finished items plus 1 pending gives 4, so with itemCountPerPage 4 the
            // page already counts as full and is not overfilled.
            return base.ItemCount + expandCount;
        }
    }
}

public class PageScrollView : PoolViewItem {
    /// <summary>
    /// 每页多少个子项
    /// </summary>
    public int itemCountPerPage;
    /// <summary>
    /// 页模板
    /// </summary>
    public GameObject pageTemplate;
    //当前在第几页
    private int currentPageIndex;
    /// <summary>
    /// 当前页容器
    /// </summary>
    private PageContainer currentPage;

    public System.Action<PageChangedEvent> OnPageChanged;

   

    public float nextPageThreshold;

    public SpringPanel.OnFinished onFinished;

    public float x;

    protected UIScrollView mScrollView;

    private GameObject mCenteredObject;

    public override void Init()
    {
        base.Init();
        currentPageIndex = 0;
    }

    public override T Add<T>()
    {
        // With no pages yet, the first one is created here.
        if (ItemCount == 0)
        {
            currentPage = CreatePage();
        }
        //如果现有的页数够了 开辟新页
        if (itemCountPerPage > 0 && currentPage.ItemCount >= itemCountPerPage)
        {
            // A value of zero or less means no limit, so all items stay on one page. Example: 4
            // per page and 9 items gives pages 0, 1 and 2 holding 4, 4 and 1.
            currentPage = CreatePage();
        }
        return currentPage.Add<T>();
    }

    public override void AsynAdd<T>(System.Action<PoolViewItem, T> onComplete)
    {
        if (ItemCount == 0)
        {
            currentPage = CreatePage();
        }
        //如果现有的页数够了 开辟新页
        if (itemCountPerPage > 0 && currentPage.ItemCount >= itemCountPerPage)
        {
            currentPage = CreatePage();
        }
        // Same page rule as Add; the container's pending count stops several quick async adds from
        // landing on a full page.
        currentPage.AsynAdd<T>(onComplete);
    }


    public override void Reposition(bool forceRefresh = false)
    {
        base.Reposition(forceRefresh);
        // Pages are laid out first, then the items inside each page. The scroll view is reset and
        // the index set to 0 without raising OnPageChanged.
        ForEach<PageContainer>(e => e.Reposition(forceRefresh));

        mScrollView.ResetPosition();
        currentPageIndex = 0;
    }

    public void Reposition(int page)
    {
        // Lays out without forcing a refresh, then moves to the page; an out-of-range page leaves
        // the view where it is.
        base.Reposition(false);
        ForEach<PageContainer>(e => e.Reposition(false));

        GoToPage(page);
    }

    private PageContainer CreatePage()
    {

        // The new page is added as an item of this view from pageTemplate, so it counts toward
        // PageCount.
        GameObject o = Add(parent, pageTemplate);

        PageContainer p = Pool.GetComponent<PageContainer>(o);


        p.Init();
        p.itemTemplate = itemTemplate;
        p.parent = o;
        // Numbered as PageCount - 1 after the add, so pages are numbered in creation order from 0.
        p.page = PageCount - 1;

        return p;
    }

    public int GoToPage(int page)
    {
        // Out-of-range requests are ignored and return the current page unchanged.
        if (page < 0)
            return CurrentPage;
        if (page >= PageCount)
            return CurrentPage;

        // Relies on GetList keeping pages in page order. CenterOn has just updated CurrentPage, so
        // callers get the new page.
        CenterOn(GetList()[page].transform, GetPanelCenter());
        return CurrentPage;
    }

    public int CurrentPage
    {
        get
        {
            return currentPageIndex;
        }
    }

    public void PrevPage()
    {
        GoToPage(CurrentPage - 1);
    }

    public void NextPage()
    {
        GoToPage(CurrentPage + 1);
    }

    public int PageCount
    {
        get
        {
            return ItemCount;
        }
    }

    public GameObject centeredObject { get { return mCenteredObject; } }

    void OnEnable()
    {
        // On first use Recenter also finds the scroll view and hooks the drag callbacks.
        Recenter();
    }

    private int lastPageCount = -1;

    /// <summary>
    /// 所有的下一页方法居中触发都走这里
    /// </summary>
    protected virtual void OnDragFinished()
    {
        if (enabled)
        {
            // A disabled view ignores drag-finished.
            Recenter();
        }
    }

    void OnValidate()
    {
        // Keeps the threshold non-negative because Recenter compares the drag against both
        // +threshold and -threshold.
        nextPageThreshold = Mathf.Abs(nextPageThreshold);
    }

    private Vector3 GetPanelCenter()
    {
        Vector3[] corners = mScrollView.panel.worldCorners;
        // NGUI world corners run bottom-left, top-left, top-right, bottom-right, so 0 and 2 are
        // opposite and their midpoint is the center.
        return (corners[0] + corners[2]) * 0.5f;
    }

    public void Recenter()
    {
        // if we have not yet cached the scroll view...
        if (mScrollView == null)
        {
            // Without a UIScrollView parent the component disables itself and Recenter stops here.
            mScrollView = NGUITools.FindInParents<UIScrollView>(gameObject);

            if (mScrollView == null)
            {
                enabled = false;
                return;
            }

            // Auto-register the callback
            mScrollView.onDragFinished = OnDragFinished;
            if (mScrollView.horizontalScrollBar != null) mScrollView.horizontalScrollBar.onDragFinished = OnDragFinished;
            if (mScrollView.verticalScrollBar != null) mScrollView.verticalScrollBar.onDragFinished = OnDragFinished;
        }

        if (mScrollView.panel == null)
            return;

        // Calculate the panel's center in world coordinates
        float min = float.MaxValue;
        Transform closest = null;
        Transform trans = transform;
        int index = 0;

        if (trans.childCount == 0)
        {
            return;
        }

        Vector3[] corners = mScrollView.panel.worldCorners;
        Vector3 panelCenter = (corners[0] + corners[2]) * 0.5f;
        // The picking point lies halfway between the bottom-left corner and the center, pushed
        // against the current momentum. The momentum is then cleared so leftover motion does not
        // fight the spring.
        Vector3 startPoint = (corners[0] + panelCenter) * 0.5f;
        // This vector runs from the top-left to the top-right corner (the panel's width), so each
        // child is also tested one panel width further along.
        Vector3 offset = corners[2] - corners[1];
        // Offset this value by the momentum
        Vector3 pickingPoint = startPoint - mScrollView.currentMomentum * (mScrollView.momentumAmount * 0.1f);
        mScrollView.currentMomentum = Vector3.zero;

        //计算出最近的一个物体
        float sqrDist;


        // range keeps the order of the tested children so the drag step can find the neighbours of
        // the nearest one.
        LinkedList<int> range = new LinkedList<int>();
        for (int i = 0, imax = trans.childCount; i < imax; ++i)
        {
            Transform t = trans.GetChild(i);

            // Calculate the distance between the last child and current child
            if (t.parent != transform)
            {
                continue;
            }
            

            sqrDist = Vector3.SqrMagnitude(t.position - pickingPoint);
            range.AddLast(i);
            if (sqrDist < min)
            {
                min = sqrDist;
                closest = t;
                index = i;
            }
            
            
            sqrDist = Vector3.SqrMagnitude(t.position + offset - pickingPoint);
            if (sqrDist < min)
            {
                min = sqrDist;
                closest = t;
                index = i;
            }
        }
        if (closest == null)
        {
            return;
        }


        var _point = closest.transform.position;

        //计算拖动页的触发值
        if (nextPageThreshold > 0.0f && UICamera.currentTouch != null && centeredObject != null)
        {
            // The step applies only with a positive threshold, an active touch and a page already
            // centered; the drag is measured along the scroll axis, or in full for other movement.
            Vector2 totalCurrentDelta = UICamera.currentTouch.totalDelta;

            // Check the delta
            float actualDrag = 0.0f;
            switch (mScrollView.movement)
            {
                case UIScrollView.Movement.Horizontal: actualDrag = totalCurrentDelta.x; break;
                case UIScrollView.Movement.Vertical: actualDrag = totalCurrentDelta.y; break;
                default: actualDrag = totalCurrentDelta.magnitude; break;
            }


            // The node always exists, because every child that can become closest was first added
            // to range.
            LinkedListNode<int> node=range.Find(index);

            // A positive drag past the threshold moves one child back in the list, and a negative
            // drag moves one forward; at either end the nearest child stays. Example: with
            // threshold 50, a horizontal drag of +80 picks the previous page.
            if (actualDrag > nextPageThreshold)
            {
                if(node.Previous!=null)
                closest = trans.GetChild(node.Previous.Value);
            }
            else if (actualDrag < -nextPageThreshold)
            {
                if (node.Next != null)
                closest = trans.GetChild(node.Next.Value);
            }

            
        }

        CenterOn(closest, panelCenter);
    }

    protected void CenterOn(Transform target, Vector3 panelCenter)
    {
        if (target != null && mScrollView != null && mScrollView.panel != null)
        {

            // The page index is updated and the event raised before the spring starts.
            UpdateCurrentPage(target);

            Transform panelTrans = mScrollView.panel.cachedTransform;
            mCenteredObject = target.gameObject;

            // Figure out the difference between the chosen child and the panel's center in local coordinates
            Vector3 cp = panelTrans.InverseTransformPoint(target.position);
            Vector3 cc = panelTrans.InverseTransformPoint(panelCenter);
            // Offset from the panel center to the target in the panel's local space.
            Vector3 localOffset = cp - cc;

            // Offset shouldn't occur if blocked
            if (!mScrollView.canMoveHorizontally) localOffset.x = 0f;
            if (!mScrollView.canMoveVertically) localOffset.y = 0f;

            // Spring the panel to this calculated position
            localOffset.z = 0;



            // Springs the panel back by the offset with x added as an extra horizontal shift;
            // onFinished is attached to each new spring.
            SpringPanel.Begin(mScrollView.panel.cachedGameObject,
                panelTrans.localPosition - (localOffset + new Vector3(x,0,0)),springStrength).onFinished = onFinished;
        }
        else 
            mCenteredObject = null;
    }

    public float springStrength = 8f;

    private void UpdateCurrentPage(Transform obj)
    {
        // NGUI's FindInParents starts at the target itself, so a page transform finds its own
        // container; targets outside any page are ignored.
        PageContainer pageContainer = NGUITools.FindInParents<PageContainer>(obj);

        if (pageContainer == null)
            return;

        int lastPage = CurrentPage;

        currentPageIndex = pageContainer.page;

        //触发事件
        // （当前页 != 记录页）
        if (lastPage != pageContainer.page && OnPageChanged != null)
        {
            // Raised only when the page number changes; lastPage holds the previous value.
            PageChangedEvent e = new PageChangedEvent();
            e.currentPage = CurrentPage;
            e.lastPage = lastPage;
            e.self = this;
            OnPageChanged(e);
        }
    }

    public void CenterOn(Transform target)
    {
        // Does nothing until Recenter has found the scroll view.
        if (mScrollView != null && mScrollView.panel != null)
        {
            Vector3[] corners = mScrollView.panel.worldCorners;
            Vector3 panelCenter = (corners[2] + corners[0]) * 0.5f;
            CenterOn(target, panelCenter);
        }
    }



    /// <summary>
    /// Data passed to OnPageChanged.
    /// </summary>
    public class PageChangedEvent
    {
        public int lastPage;
        public int currentPage;
        public PageScrollView self;
    }

}
