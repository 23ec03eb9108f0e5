/*
 * Runs an in-game store dialog. Start disables the selection buttons, subscribes to the Payment
 * events and requests product info. Update then polls the shared m_Process flag to show or hide a
 * status text, and once the product list has arrived it builds one purchase button per product not
 * yet owned. Buttons call MakePayment. The complete, failed and canceled events each report a
 * result code to SelectionLogic and fade the dialog out. OnDestroy reverses Start by removing the
 * buttons, unsubscribing the handlers and re-enabling the selection buttons.
 */
using System;
using UnityEngine;

[Serializable]
public class PurchaseBox : MonoBehaviour
{
    public GameObject purchaseBtnPrefab;
    /// <summary>
    /// When set, Start spawns two fixed sample buttons, and Update always takes its else branch,
    /// which shows the unsupported message.
    /// </summary>
    public bool testing = false;

    // Private
    private bool m_Process = false;
    private Product[] m_Products;
    /// <summary>
    /// Only names are kept, so Close and OnDestroy must find each button again by name.
    /// </summary>
    private UnityScript.Lang.Array m_btnNames = new UnityScript.Lang.Array();
    /// <summary>
    /// Guards ShowProcessResult so buttons are built only once, even though Update calls it every
    /// frame after products arrive.
    /// </summary>
    private bool m_processResultShown = false;
    private SelectionLogic m_selectionLogic;
    private GUIText m_statusText;

    // Functions

    public virtual void Start()
    {
        this.m_selectionLogic = (SelectionLogic)GameObject.Find("Logic").GetComponent("SelectionLogic");
        // The selection buttons stay disabled while the dialog exists, and OnDestroy turns them
        // back on.
        this.m_selectionLogic.SetEnableAllButtons(false);
        this.m_statusText = (GUIText)GameObject.Find("PurchaseStatusText").GetComponent("GUIText");

        Payment.Products += new Payment.ProductsDelegate(this.@PaymentEvent_Products);
        Payment.Complete += new Payment.CompleteDelegate(this.@PaymentEvent_Complete);
        Payment.Failed += new Payment.FailedDelegate(this.@PaymentEvent_Failed);
        Payment.Canceled += new Payment.CanceledDelegate(this.@PaymentEvent_Canceled);

        // Without payment support no request is sent, so m_Products stays null and no buttons are
        // ever built.
        if (Payment.canMakePayment)
        {
            m_Process = true;
            Payment.getProductInfo(m_selectionLogic.productIDs);
        }

        if (testing)
        {
            UnityEngine.GameObject obj;
            for (int i = 0; i < 2; i = ++i)
            {
                // Buttons stack downward 0.2 apart from y 0.45, so i=0 sits at 0.45 and i=1 at
                // 0.25.
                obj = (GameObject)GameObject.Instantiate(purchaseBtnPrefab, new Vector3(0.151f, 0.45f - i * 0.2f, 0), Quaternion.identity);
                obj.name = "purchaseBtn" + (i + 1);
                m_btnNames.Push(obj.name);
                // The PurchaseBtn component lives on the child ProductBG and is reached by a path
                // through the instance name, which is why the name is set first.
                PurchaseBtn purchaseComp = (PurchaseBtn)GameObject.Find(obj.name + "/" + "ProductBG").GetComponent("PurchaseBtn");
                String desc = null;
                if (i == 0) desc = "Dance with more songs in Pop\n& Sports. Check out the new\noutfit and stage backdrop";
                if (i == 1) desc = "Dance with more songs in Latin\n& Rock. Check out the new\noutfit and stage backdrop";
                purchaseComp.SetInfo("ID" + i, "Set" + (i + 2), desc, 0.99F);
            }
        }
    }

    public virtual void Close()
    {
        UnityEngine.GameObject obj;

        // Each button fades over one second alongside the box. The box destroys itself after that
        // second, and its OnDestroy then removes the buttons.
        for (int i = 0; i < m_btnNames.length; i = ++i)
        {
            obj = GameObject.Find((string)m_btnNames[i]);
            iTween.FadeTo(obj, iTween.Hash("alpha", (float)0, "time", (float)1, "easetype", "easeOutQuad"));
        }

        iTween.FadeTo(gameObject, iTween.Hash("alpha", (float)0, "time", (float)1, "easetype", "easeOutQuad"));
        GameObject.Destroy(gameObject, (float)1);
    }

    public virtual void OnDestroy()
    {
        for (int i = 0; i < m_btnNames.length; i = ++i)
        {
            GameObject.Destroy((GameObject)GameObject.Find((string)m_btnNames[i]), 1F);
        }

        // Removing with a new delegate of the same method works because delegate removal matches
        // on target and method.
        Payment.Products -= new Payment.ProductsDelegate(this.PaymentEvent_Products);
        Payment.Complete -= new Payment.CompleteDelegate(this.PaymentEvent_Complete);
        Payment.Failed -= new Payment.FailedDelegate(this.PaymentEvent_Failed);
        Payment.Canceled -= new Payment.CanceledDelegate(this.PaymentEvent_Canceled);
        this.m_selectionLogic.SetEnableAllButtons(true);
    }

    public virtual void MakePayment(String productID)
    {
        // Set before the request so the status text shows until a Complete, Failed or Canceled
        // event clears it.
        m_Process = true;
        Payment.makePayment(productID);
    }

    public virtual void ShowProcessResult()
    {
        if (!m_processResultShown)
        {
            GameObject obj;
            int itemCount = 0;

            // A record of 0 means the product is not yet bought and gets a button. The y position
            // uses itemCount rather than i, so skipped products leave no gap: if only the second
            // of two is unbought, it sits at y 0.45 but is named purchaseBtn2.
            for (int i = 0; i < m_Products.Length; i = ++i)
            {
                if (DataManager.ReadRecord(m_Products[i].ID) == 0)
                {
                    obj = (GameObject)GameObject.Instantiate(purchaseBtnPrefab, new Vector3(0.145f, 0.45f - itemCount * 0.2f, 0), Quaternion.identity);
                    obj.name = "purchaseBtn" + (i + 1);
                    m_btnNames.Push(obj.name);

                    PurchaseBtn purchaseComp = (PurchaseBtn)GameObject.Find(obj.name + "/" + "ProductBG").GetComponent("PurchaseBtn");
                    purchaseComp.SetInfo(m_Products[i].ID, m_Products[i].Title, m_Products[i].Description, (float)m_Products[i].Price);
                    itemCount += 1;
                }
            }

            // When every product is already owned, no button is built and the AllPurchased texture
            // is shown instead.
            if (itemCount == 0)
            {
                GUITexture obj2 = (GUITexture)GameObject.Find("AllPurchased").GetComponent("GUITexture");
                obj2.enabled = true;
            }

            m_processResultShown = true;
        }
    }

    public virtual void Update()
    {
        if (Payment.canMakePayment &&  !testing)
        {
            if (!m_Process)
            {
                if (m_Products != null)
                {
                    ShowProcessResult();
                }

                m_statusText.enabled = false;
            }
            else
            {
                m_statusText.enabled = true;
            }
        }
        else
        {
            m_statusText.text = "Payments not supported, please close the dialog";
            m_statusText.enabled = true;
        }
    }

    /// <summary>
    /// Stores the list. Because m_Process is now false, the next Update builds the buttons.
    /// </summary>
    public virtual void PaymentEvent_Products(Product[] _Products)
    {
        m_Process = false;
        m_Products = _Products;
    }

    public virtual void PaymentEvent_Complete(String _ProductID, Byte[] _Receipt)
    {
        m_Process = false;
        Debug.Log("Success payment ID " + _ProductID);
        // The result code is 1 here, 2 for failure and 3 for cancel, and every outcome closes the
        // dialog.
        m_selectionLogic.PurchaseDone(1, _ProductID);
        this.Close();
    }

    public virtual void PaymentEvent_Failed(String _ProductID, String _Description)
    {
        m_Process = false;
        Debug.LogError("Failed payment: " + _Description);
        m_selectionLogic.PurchaseDone(2, _ProductID);
        this.Close();
    }

    public virtual void PaymentEvent_Canceled(String _ProductID, String _Description)
    {
        m_Process = false;
        Debug.LogError("Cancel payment: " + _Description);
        m_selectionLogic.PurchaseDone(3, _ProductID);
        this.Close();
    }
}
