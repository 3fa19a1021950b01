
/*
 * Models product stock figures. A TOWR holds product-wide identifiers and decimal quantities, plus
 * its own concurrent map from a string key to TOWRShopInfo, which carries one shop's quantities,
 * norm and Waga. A static ProductsList map, shared across the process, holds TOWR instances by
 * string key. All properties are unvalidated get/set pairs, and only ShopLack computes a value.
 */
using System.Collections.Concurrent;

namespace OrdersManager.ProductManagement
{
    public class TOWR
    {
        private string _BLOZ07;
        private string _EAN;
        private KeyType _Key;
        private decimal _ProductCurrentQty;
        private decimal _ProductSoldQty;
        private decimal _productLacks;
        /// <summary>
        /// Each TOWR starts with its own empty map, so it is not null unless reassigned.
        /// ConcurrentDictionary allows concurrent adds and lookups without outside locks, but the
        /// TOWRShopInfo objects it holds have plain properties with no locking of their own.
        /// </summary>
        public ConcurrentDictionary<string, TOWRShopInfo> ShopToInfo = new ConcurrentDictionary<string, TOWRShopInfo>();

        public string BLOZ07
        {
            get
            {
                return _BLOZ07;
            }

            set
            {
                _BLOZ07 = value;
            }
        }

        public string EAN
        {
            get
            {
                return _EAN;
            }

            set
            {
                _EAN = value;
            }
        }

        public KeyType Key
        {
            get
            {
                return _Key;
            }

            set
            {
                _Key = value;
            }
        }

        public decimal ProductCurrentQty
        {
            get
            {
                return _ProductCurrentQty;
            }

            set
            {
                _ProductCurrentQty = value;
            }
        }

        public decimal ProductSoldQty
        {
            get
            {
                return _ProductSoldQty;
            }

            set
            {
                _ProductSoldQty = value;
            }
        }
        public decimal ProductLacks
        {
            get
            {
                return _productLacks;
            }

            set
            {
                _productLacks = value;
            }
        }

        /// <summary>
        /// Because it is static, one map is shared by all code in the process for its whole
        /// lifetime. Callers choose the string keys, and TryAdd with an existing key leaves the
        /// stored entry unchanged.
        /// </summary>
        public static ConcurrentDictionary<string, TOWR> ProductsList = new ConcurrentDictionary<string, TOWR>();
    }

    /// <summary>
    /// Holds one shop's figures for a product and is stored as a value in TOWR.ShopToInfo. IDTowr
    /// is a separate integer, and nothing here ties it to the owning TOWR.
    /// </summary>
    public class TOWRShopInfo
    {
        private decimal _CurrentQty;
        private decimal _SoldQty;
        private string _Name;
        private int _IDTowr;
        private decimal _norm;

        public decimal CurrentQty
        {
            get
            {
                return _CurrentQty;
            }

            set
            {
                _CurrentQty = value;
            }
        }

        public decimal SoldQty
        {
            get
            {
                return _SoldQty;
            }

            set
            {
                _SoldQty = value;
            }
        }

        public string Name
        {
            get
            {
                return _Name;
            }

            set
            {
                _Name = value;
            }
        }

        public int IDTowr
        {
            get
            {
                return _IDTowr;
            }

            set
            {
                _IDTowr = value;
            }
        }

        public decimal Norm
        {
            get
            {
                return _norm;
            }

            set
            {
                _norm = value;
            }
        }

        private decimal _waga;
        public decimal Waga
        {
            get
            {
                return _waga;
            }

            set
            {
                _waga = value;
            }
        }
        /// <summary>
        /// Gives the shortfall against the norm, clamped at zero. Norm 10 with CurrentQty 4 gives
        /// 6, while CurrentQty 12 gives -2, which becomes 0, so stock above the norm never yields a
        /// negative lack.
        /// </summary>
        public decimal ShopLack => Norm - CurrentQty < 0 ? 0 : Norm - CurrentQty;
    }
}
