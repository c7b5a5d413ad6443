// Plain stand-in for the store's billing service, which can't be had here: every purchase answers
// unpaid and nothing is owned. Only a test's own call may set AnswerPaid.
using System;
using System.Collections.Generic;
using UnityEngine;

public class BillingService
{
    private static BillingService Service { get { return SA.Common.Pattern.Singleton<BillingService>.Instance; } }

    private event Action<string, bool> purchaseFinished = delegate { };
    private event Action<string> productRestored = delegate { };
    private bool answerPaid;
    private readonly List<string> owned = new List<string>();

    public static event Action<string, bool> PurchaseFinished { add { Service.purchaseFinished += value; } remove { Service.purchaseFinished -= value; } }
    public static event Action<string> ProductRestored { add { Service.productRestored += value; } remove { Service.productRestored -= value; } }
    public static bool AnswerPaid { get { return Service.answerPaid; } set { Service.answerPaid = value; } }

    public static void Connect() { Debug.Log("Billing: connected"); }

    public static void Purchase(string productId)
    {
        bool paid = Service.answerPaid;
        if (paid) Service.owned.Add(productId);
        Debug.Log("Billing: " + productId + (paid ? " paid" : " not paid"));
        Service.purchaseFinished(productId, paid);
    }

    public static void RestorePurchases()
    {
        foreach (string productId in Service.owned.ToArray()) Service.productRestored(productId);
    }
}
