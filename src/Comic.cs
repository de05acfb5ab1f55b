/*
 * Swipeable comic strip that lays out the Pages plus FinalPage in a horizontal row and shrinks
 * each page as it moves off centre. Init must run first to build _pagesList and place the pages.
 * After that, drag callbacks move every page by the same offset and change _currentPage.
 * FixedUpdate keeps easing the current page back to x = 0. When the last page reaches 0, ComicsEnd
 * puts FinalPage back under its original parent, calls the OnEnd callback and hides the comic.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Comic : MonoBehaviour, IBeginDragHandler, IEndDragHandler, IDragHandler
{
    public RectTransform[] Pages;
    public RectTransform FinalPage;
    public float SpaceBetween_pagesList;

    private List<RectTransform> _pagesList;
    private Action OnEnd;
    private float _pageWidth;
    private int _currentPage;

    /// <summary>
    /// Top speed of the automatic scroll in local units per second. Move scales it by
    /// Time.fixedDeltaTime; with a 0.02 s step, one call moves at most 13 units.
    /// </summary>
    private const float _MOVESPEED = 650.0f;

    public void Init(Action onEnd)
    {
        OnEnd = onEnd;
        _pagesList = new List<RectTransform>();
        foreach (var page in Pages)
        {
            _pagesList.Add(page);
        }
        // The original parent and sibling index are saved so that ComicsEnd can return FinalPage
        // to the same spot once the comic closes.
        _finalPageParent = FinalPage.parent;
        _finalPagePosition = FinalPage.transform.GetSiblingIndex();
        _pagesList.Add(FinalPage);
        // FinalPage is moved under the same parent as the first page so that its localPosition
        // shares that page's coordinate space.
        FinalPage.parent = _pagesList[0].parent;

        // Half the first page's width is both the spacing unit and the distance at which Refresh
        // shrinks a page to zero scale. Init throws if Pages is empty, because _pagesList[0] is
        // then FinalPage, whose parent has already changed.
        _pageWidth = _pagesList[0].rect.width/2;
        for (var i = 0; i < _pagesList.Count; i++)
        {
            // Page i starts at x = (halfWidth + SpaceBetween_pagesList) * i, so page 0 is centred
            // and every later page lies to its right.
            _pagesList[i].localPosition = new Vector2((_pageWidth + SpaceBetween_pagesList)*i, 0);
        }
        Refresh();
        _currentPage = 0;
        gameObject.SetActive(true);
        WindowMainController.instance.DebugText.text += "Comics.Show - end" + "\n";
    }

    public void Next()
    {
        if (_currentPage < _pagesList.Count-1)
        {
            _currentPage=_currentPage+1;
        }
    }

    public void Prev()
    {
        if (_currentPage > 0)
        {
            _currentPage=_currentPage-1;
        }
    }

    void Refresh()
    {
        for (var i = 0; i < _pagesList.Count; i++)
        {
            // Horizontal scale falls linearly with distance from centre. For example, with
            // halfWidth 200, a page at x = 50 gets scale 0.75, and a page at x = 250 would get
            // -0.25, which is clamped to 0.
            var scale = new Vector3((_pageWidth - Mathf.Abs(_pagesList[i].localPosition.x)) / _pageWidth, 1, 1);
            if (scale.x < 0)
            {
                scale.x = 0;
            }
            _pagesList[i].transform.localScale = scale;
        }
    }

    void Move(float speed)
    {
        // Stops the strip from moving right beyond its first page: no positive move is applied
        // while page 0 sits at or right of centre.
        if (_currentPage == 0 && speed > 0 && _pagesList[_currentPage].localPosition.x >= 0)
        {
            return;
        }
        Vector3 delta;
        // A small request is applied as given, so the final approach lands on 0 without
        // overshooting. A larger request keeps its direction but is capped at the per-step
        // maximum.
        if (Mathf.Abs(speed) < _MOVESPEED * Time.fixedDeltaTime)
        {
            delta = new Vector2(speed, 0);
        }
        else
        {
            delta = new Vector2(speed, 0).normalized*_MOVESPEED*Time.fixedDeltaTime;
        }

        foreach (var page in _pagesList)
        {
            page.localPosition = page.localPosition + delta;
        }
        Refresh();
        // The comic ends only after the last page has reached or passed the centre, and OnDrag is
        // ignored on the last page, so that page always finishes through FixedUpdate.
        if (_currentPage == _pagesList.Count - 1)
        {
            if (_pagesList[_currentPage].localPosition.x <= 0)
            {
                ComicsEnd();
            }
            
        }
    }

    void FixedUpdate()
    {
        // Pulls the current page back to centre while the user is not dragging. On the last page
        // it also does so during a drag, which leads to ComicsEnd.
        if (! _isDrag || _currentPage == _pagesList.Count - 1)
        {
            Move(-_pagesList[_currentPage].localPosition.x);
        }
    }

    private float _slideDelta;
    private bool _isDrag;
    private int _startSlidePage;

    public void OnBeginDrag(PointerEventData eventData)
    {
        _isDrag = true;
        _startSlidePage = _currentPage;
        _slideDelta = eventData.position.x;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        _isDrag = false;

        // The swipe is counted only if the drag did not already change pages through
        // SearchNearest, so one gesture never advances two pages.
        if (_startSlidePage == _currentPage)
        {
            // Start x minus end x, so a leftward swipe gives a positive value. A swipe of more
            // than 100 pointer units to the left goes to the next page, and more than 100 to the
            // right goes to the previous one.
            _slideDelta -= eventData.position.x;
            if (_slideDelta < -100)
            {
                Prev();
            }
            else if (_slideDelta > 100)
            {
                Next();
            }
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (_currentPage == _pagesList.Count - 1)
        {
            return;
        }
        // Drag motion is tripled before Move caps it at the per-step maximum.
        Move(eventData.delta.x*3);
        // Once the current page is more than a quarter of its width (halfWidth / 2) off centre,
        // _currentPage changes to whichever page is now closest.
        if (Mathf.Abs(_pagesList[_currentPage].localPosition.x) > _pageWidth/2)
        {
            _currentPage = SearchNearest();
        }
    }

    private int SearchNearest()
    {
        var id = 0;
        // Only pages closer than halfWidth are candidates. If none is, the result falls back to
        // page 0.
        var shortest = _pageWidth;
        for (var i = 0; i < _pagesList.Count; i++)
        {
            var x = Mathf.Abs(_pagesList[i].localPosition.x);
            if (x < shortest)
            {
                shortest = x;
                id = i;
            }
        }
        return id;
    }

    private void ComicsEnd()
    {
        FinalPage.parent = _finalPageParent;
        FinalPage.transform.SetSiblingIndex(_finalPagePosition);
        if (OnEnd != null)
        {
            OnEnd();
        }
        gameObject.SetActive(false);
        WindowMainController.instance.DebugText.text += "Comics.End - end" + "\n";
    }

    private Transform _finalPageParent;
    private int _finalPagePosition;
}
