// Stand-in for the Unity engine: Transform and RectTransform (parent/children, sibling order, Find, and
// positions kept without rotation or scale maths: world position = parent's world position + local position).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        internal Vector3 localPos, localScaleV = Vector3.one, localEuler;

        public Vector3 localPosition { get => localPos; set => localPos = value; }
        public Vector3 position
        {
            get => parentT == null ? localPos : parentT.position + localPos;
            set => localPos = parentT == null ? value : value - parentT.position;
        }
        public Vector3 localScale { get => localScaleV; set => localScaleV = value; }
        public Vector3 localEulerAngles { get => localEuler; set => localEuler = value; }
        public Quaternion localRotation { get => Quaternion.Euler(localEuler); set => localEuler = value.euler; }
        public Quaternion rotation { get => Quaternion.Euler(eulerAngles); set => localEuler = value.euler - (parentT == null ? Vector3.zero : parentT.eulerAngles); }
        public Vector3 eulerAngles => parentT == null ? localEuler : parentT.eulerAngles + localEuler;
        public void Rotate(Vector3 eulers) => localEuler += eulers;

        public Transform parent { get => parentT; set => SetParent(value, true); }
        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == parentT) return;
            for (var t = p; t != null; t = t.parentT) if (t == this) return;
            bool wasActive = gameObject.activeInHierarchy;
            var world = position;
            parentT?.children.Remove(this);
            parentT = p;
            if (p != null) { p.children.Add(this); gameObject.SetScene(p.gameObject.sceneHandle); }
            if (worldPositionStays) position = world;
            Engine.ActivationChanged(gameObject, wasActive);
        }

        public int childCount => children.Count;
        public Transform GetChild(int index)
        {
            if (gameObject.placeholder)
                while (children.Count <= index) Placeholders.MakeChild(gameObject, "Child" + children.Count);
            return children[index];
        }
        public Transform Find(string n)
        {
            var t = this;
            foreach (var part in n.Split('/'))
            {
                var next = t.children.Find(c => c.name == part);
                if (next == null)
                {
                    if (!t.gameObject.placeholder) return null;
                    // A missing path part under a placeholder object is created instead of
                    // failing; Unity's Find returns null.
                    next = Placeholders.MakeChild(t.gameObject, part);
                }
                t = next;
            }
            return t;
        }
        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

        IList<Transform> Siblings => parentT?.children;
        /// <summary>
        /// A root gives 0 and SetSiblingIndex does nothing on it; Unity orders roots within their
        /// scene.
        /// </summary>
        public int GetSiblingIndex() => Siblings?.IndexOf(this) ?? 0;
        public void SetSiblingIndex(int index)
        {
            var s = Siblings; if (s == null) return;
            s.Remove(this); s.Insert(Math.Max(0, Math.Min(index, s.Count)), this);
        }
        public void SetAsFirstSibling() => SetSiblingIndex(0);
        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);

        internal string Path => parentT == null ? name : parentT.Path + "/" + name;
    }

    public sealed class RectTransform : Transform
    {
        public enum Axis { Horizontal, Vertical }
        internal Vector2 sizeDeltaV = new Vector2(100, 100), anchorMinV = new Vector2(.5f, .5f), anchorMaxV = new Vector2(.5f, .5f), pivotV = new Vector2(.5f, .5f);

        public Vector2 anchoredPosition { get => new Vector2(localPos.x, localPos.y); set => localPos = new Vector3(value.x, value.y, localPos.z); }
        public Vector2 sizeDelta { get => sizeDeltaV; set => sizeDeltaV = value; }
        public Vector2 anchorMin { get => anchorMinV; set => anchorMinV = value; }
        public Vector2 anchorMax { get => anchorMaxV; set => anchorMaxV = value; }
        public Vector2 pivot { get => pivotV; set => pivotV = value; }
        /// <summary>The lower left corner relative to the lower left anchor; setting it moves that corner only.</summary>
        public Vector2 offsetMin
        {
            get => anchoredPosition - new Vector2(sizeDeltaV.x * pivotV.x, sizeDeltaV.y * pivotV.y);
            set { var d = value - offsetMin; sizeDeltaV -= d; anchoredPosition += new Vector2(d.x * (1 - pivotV.x), d.y * (1 - pivotV.y)); }
        }
        /// <summary>The upper right corner relative to the upper right anchor; setting it moves that corner only.</summary>
        public Vector2 offsetMax
        {
            get => anchoredPosition + new Vector2(sizeDeltaV.x * (1 - pivotV.x), sizeDeltaV.y * (1 - pivotV.y));
            set { var d = value - offsetMax; sizeDeltaV += d; anchoredPosition += new Vector2(d.x * pivotV.x, d.y * pivotV.y); }
        }
        /// <summary>
        /// Built from sizeDelta alone; in Unity sizeDelta is the size only when both anchors
        /// coincide, and stretched anchors add the parent's size.
        /// </summary>
        public Rect rect => new Rect(-pivotV.x * sizeDeltaV.x, -pivotV.y * sizeDeltaV.y, sizeDeltaV.x, sizeDeltaV.y);
        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            if (axis == Axis.Horizontal) sizeDeltaV.x = size; else sizeDeltaV.y = size;
        }
    }

    public static class RectTransformUtility
    {
        /// <summary>Screen point to the rectangle's local point: screen point minus the rectangle's world position.</summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            // The camera is ignored and the result is always true; Unity projects through the
            // camera and returns false when the ray misses the rectangle's plane.
            var p = rect.position;
            localPoint = new Vector2(screenPoint.x - p.x, screenPoint.y - p.y);
            return true;
        }
    }
}
