using System.Collections.Generic;
using System.Collections;
using Prime31;

using UnityEngine;


	/// <summary>
	/// Persistent singleton that turns Tapjoy offer wall earnings into shop credits.
	/// </summary>
	public class TapjoyCentral : MonoBehaviour
	{
        public static TapjoyCentral instance;
        private bool isReady;
        private int earnedPoints;

        #region Unity_Functions

        void Awake()
        {
            if (instance == null)
            {
                instance = this;
                DontDestroyOnLoad(this.gameObject);
            }
            else
            {
                Destroy(this.gameObject);
                return;
            }
        }

        /// <summary>
        /// Handlers attach while enabled and detach in OnDisable, so a destroyed duplicate leaves
        /// none behind.
        /// </summary>
        void OnEnable()
		{
			// listen for events with are prefixed with [tapjoy]. Any other events will not go through these delegates.
			TapjoyManager.tapjoyInitCompletedEvent += tapjoyInitCompletedEvent;
			TapjoyManager.currencyRequestSucceededEvent += currencyRequestSucceededEvent;
			TapjoyManager.spendCurrencySucceededEvent += spendCurrencySucceededEvent;
			TapjoyManager.currencyEarnedEvent += currencyEarnedEvent;
		}

		void OnDisable()
		{
			// remove all the event handlers
			TapjoyManager.tapjoyInitCompletedEvent -= tapjoyInitCompletedEvent;
			TapjoyManager.currencyRequestSucceededEvent -= currencyRequestSucceededEvent;
			TapjoyManager.spendCurrencySucceededEvent -= spendCurrencySucceededEvent;
			TapjoyManager.currencyEarnedEvent -= currencyEarnedEvent;
		}

        void Start()
        {
            Tapjoy.setDebugEnabled(false);
            Tapjoy.init("YOUR_TAPJOY_SDK_KEY", true, null);
        }

        #endregion
        #region Public_Functions

        // Shows Tapjoys offer wall
        public void ShowOfferWall()
        {
            // Show offer wall
            if (isReady)
            {
                // Content shows only after a successful start and once a placement is loaded;
                // otherwise the call just schedules a reload.
                if (Prime31.Tapjoy.isPlacementContentAvailable("OfferWall"))
                {
                    Prime31.Tapjoy.showPlacementContent("OfferWall");
                }
            }

            // Reload offer wall
            StartCoroutine(DoDelayedRefreshOfferWall());
        }

        IEnumerator DoDelayedRefreshOfferWall()
        {
            // A new placement is requested 1.5 seconds later whether or not the wall was shown.
            yield return new WaitForSeconds(1.5f);
            Prime31.Tapjoy.requestPlacement("OfferWall");
        }

        #endregion

        #region Tapjoy_Methods
        /// <summary>
        /// A placement and the balance are requested even when the start fails.
        /// </summary>
        private void tapjoyInitCompletedEvent( bool didSucceed )
		{
            isReady = didSucceed;
            // Request a placement
            Prime31.Tapjoy.requestPlacement("OfferWall");

            // Get currency balance on init
            Prime31.Tapjoy.getCurrencyBalance();
		}

		/// <summary>
		/// The whole balance is spent at once; earnedPoints holds it until the spend confirmation
		/// moves it into shop credits.
		/// </summary>
		private void currencyRequestSucceededEvent( string currencyName, int amount )
        {
            earnedPoints = amount;
            // Spend the points immediately after getting them, gives us back the amount on spendCurrencySucceededEvent
            Prime31.Tapjoy.spendCurrency(amount);
        }

        private void spendCurrencySucceededEvent()
        {
            // Give the player their earned points
            ShopMenu.instance.credits += earnedPoints;
            // A newer balance or earned event that arrives before the confirmation replaces the
            // pending amount.
            earnedPoints = 0;
        }

        private void currencyEarnedEvent( int amount )
        {
            earnedPoints = amount;
            // Spend th points immediately after getting them, gives us back the amount on spendCurrencySucceededEvent
            Prime31.Tapjoy.spendCurrency(amount);
        }
		#endregion
	}
