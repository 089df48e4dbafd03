/*
 * Fills a shop list entry with the product name and its sale-period text. Building that text also
 * sets limited, which OnSelect reads, so SetData must run before selection.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class UIShopListItem : UICell 
{
    public GameObject limitedMark;
    public Text uiText;
    public Text uiTextPeriod;

    public bool limited;

    public override void SetData(object data)
    {
        uiText.text = ((AccountManager.ShopData)data).marketData.Name;
        uiTextPeriod.text = GetPeriod(((AccountManager.ShopData)data).product);
    }

    private string GetPeriod(HTTP.Product product)
    {
        var utcNow = CommonUtil.GetDateTimeUtc();
        // An endTs of zero, the value of DateTime.MinValue.Ticks, means no end date. Any other
        // value counts as milliseconds from now, e.g. 86400000 puts the end one day ahead.
        var endTimes = (product.endTs == DateTime.MinValue.Ticks ? new System.DateTime(product.endTs) : utcNow.AddMilliseconds(product.endTs));
        string message;

        if (endTimes == DateTime.MinValue)
        {
            message = Global.stringManager.GetString("UI_SHOP_SELL_PERIOD");
            limited = false;
        }
        else 
        {
            message = Global.stringManager.GetString("UI_SHOP_LIMITED_SELL_PERIOD");
            // The placeholders are replaced in the order MM, dd, yy, using unpadded numbers for
            // month and day.
            message = message.Replace("MM", endTimes.Month.ToString());
            message = message.Replace("dd", endTimes.Day.ToString());
            message = message.Replace("yy", endTimes.Year.ToString());

            limited = true;
        }

        return message;
    }

    public void OnSelect(bool state)
    {
        if (state)
        {
            // The limited mark shows only on a selected entry whose product has an end date.
            limitedMark.SetActive(limited);
        }
        else
        {
            limitedMark.SetActive(false);
        }
    }
}
