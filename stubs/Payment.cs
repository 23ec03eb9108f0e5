// Stand-in for the in-app billing plug-in; the billing service is not rebuilt. Products are answered
// from the asked ids; a payment is answered unpaid (Failed) unless a test's own call to
// Payment.AnswerNextPayment set another answer for it.
using System;
using System.Linq;

public class Product
{
    public string ID;
    public string Title;
    public string Description;
    public double Price;
}

public static class Payment
{
    public delegate void ProductsDelegate(Product[] products);

    public delegate void CompleteDelegate(string productID, byte[] receipt);

    public delegate void FailedDelegate(string productID, string description);

    public delegate void CanceledDelegate(string productID, string description);

    public static event ProductsDelegate Products;

    public static event CompleteDelegate Complete;

    public static event FailedDelegate Failed;

    public static event CanceledDelegate Canceled;

    private static string nextAnswer;

    public static bool canMakePayment { get { return true; } }

    /// <summary>
    /// The stand-in has no catalogue: each product is titled with its id, with no description or
    /// price.
    /// </summary>
    public static void getProductInfo(string[] productIDs)
    {
        if (Products != null) Products(productIDs.Select(id => new Product { ID = id, Title = id, Description = "" }).ToArray());
    }

    public static void makePayment(string productID)
    {
        string answer = nextAnswer ?? "unpaid";
        nextAnswer = null;
        Console.WriteLine("payment: " + productID + " " + answer);
        if (answer == "complete")
        {
            if (Complete != null) Complete(productID, new byte[0]);
        }
        else if (answer == "canceled")
        {
            if (Canceled != null) Canceled(productID, "canceled by the buyer");
        }
        else if (Failed != null) Failed(productID, "not paid: the billing stand-in takes no payment");
    }

    /// <summary>
    /// Test hook: "complete" or "canceled" answers the next payment. Neither the game nor the host
    /// calls it.
    /// </summary>
    public static void AnswerNextPayment(string answer)
    {
        nextAnswer = answer;
    }
}
