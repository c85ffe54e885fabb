// Stand-in for Unity IAP codeless purchasing: the store always answers unpaid unless a test turns paying on.
using UnityEngine.Events;
using UnityEngine.UI;

namespace Stores
{
}

namespace UnityEngine.Purchasing
{
    public class ProductDefinition
    {
        public string id;

        public ProductDefinition(string id)
        {
            this.id = id;
        }
    }

    public class Product
    {
        public ProductDefinition definition;

        public Product(string id)
        {
            definition = new ProductDefinition(id);
        }
    }

    public class IAPButton : MonoBehaviour
    {
        public class OnPurchaseCompletedEvent : UnityEvent<Product>
        {
        }

        // Set only by a test's own call; nothing in the game or the example turns it on.
        public static bool storePays;

        public string productId;

        public OnPurchaseCompletedEvent onPurchaseComplete = new OnPurchaseCompletedEvent();

        private void Start()
        {
            Button button = GetComponent<Button>();

            if (button != null)
            {
                button.onClick.AddListener(Purchase);
            }
        }

        private void Purchase()
        {
            if (!storePays)
            {
                Debug.Log("Purchase of " + productId + " failed: the store answered unpaid");
                return;
            }

            onPurchaseComplete.Invoke(new Product(productId));
        }
    }
}
