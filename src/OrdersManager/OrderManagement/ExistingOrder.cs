

/*
 * Holds an order's integer Id, Symbol and Supplier as plain get/set properties with no validation,
 * so any value, including null strings, is stored exactly as given.
 */
namespace OrdersManager.OrderManagement
{
    public class ExistingOrder
    {
        /// <summary>
        /// The fields start at 0 and null until a caller sets them.
        /// </summary>
        private int _Id;
        private string _Symbol;
        private string _Supplier;

        public int Id
        {
            get
            {
                return _Id;
            }

            set
            {
                _Id = value;
            }
        }

        public string Symbol
        {
            get
            {
                return _Symbol;
            }

            set
            {
                _Symbol = value;
            }
        }

        public string Supplier
        {
            get
            {
                return _Supplier;
            }

            set
            {
                _Supplier = value;
            }
        }
    }
}
