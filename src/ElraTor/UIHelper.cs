/*
 * UI helpers for the DLC stories' HUD.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ElraTor
{
    public static class UIHelper
    {
        // Lays the root's active children out at once, in a row (or column) from its layout
        // group, each after the last with the group's spacing between.
        public static void UpdateLayout(Transform root)
        {
            HorizontalOrVerticalLayoutGroup group = root.GetComponent<HorizontalOrVerticalLayoutGroup>();
            if (!group)
                return;
            bool horizontal = group is HorizontalLayoutGroup;
            float pos = 0f;
            for (int i = 0; i < root.childCount; i++)
            {
                RectTransform child = root.GetChild(i) as RectTransform;
                if (!child || !child.gameObject.activeSelf)
                    continue;
                child.anchoredPosition = horizontal ? child.anchoredPosition.WithX(pos) : child.anchoredPosition.WithY(-pos);
                pos += (horizontal ? child.rect.width : child.rect.height) + group.spacing;
            }
        }
    }
}
