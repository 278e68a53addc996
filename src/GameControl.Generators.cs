/*
 * Runs delayed UI changes for the owning GameControl, each as a generator object whose enumerator
 * is run as a coroutine that waits on WaitForSeconds. Each generator only stores a delay and its
 * owner, and hands both to a fresh Enumerator on every GetEnumerator call, so each enumeration
 * keeps its own progress. Each Enumerator.MoveNext is a switch on _state. The first call does any
 * immediate work and yields a wait of delay seconds. Later calls perform the delayed actions on
 * the owner, then move to state 1, after which every call returns false.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using UnityEngine;

public partial class GameControl : MonoBehaviour
{
	internal sealed partial class DelayedUpdateBadges : GenericGenerator<WaitForSeconds>
	{
		/// <summary>
		/// Seconds to wait before the badges refresh. It is copied into each Enumerator when one is
		/// created.
		/// </summary>
		internal float delay;

		internal GameControl owner;

		public DelayedUpdateBadges(float _delay, GameControl self_)
		{
			delay = _delay;
			owner = self_;
		}

		/// <summary>
		/// Builds a new Enumerator from the current delay and owner, so changing these fields later
		/// does not affect enumerators that already exist.
		/// </summary>
		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new Enumerator(delay, owner);
		}

		[Serializable]
		internal sealed class Enumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal float delay;

			internal GameControl owner;

			public Enumerator(float _delay, GameControl self_)
			{
				delay = _delay;
				owner = self_;
			}

			/// <summary>
			/// The first call, in any state other than 1 or 2, yields the wait and moves to state
			/// 2. The second call updates the badges through owner.bm and then ends the coroutine.
			/// For example, with a delay of 0.5 the badges update on the call that follows the 0.5
			/// second wait.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					owner.bm.UpdateBadges();
					// Marks the enumerator finished so that any further MoveNext lands in case 1,
					// which means the update runs only once per enumerator.
					YieldDefault(1);
					return false;
				default:
					return Yield(2, new WaitForSeconds(delay));
				}
			}
		}
	}

	[Serializable]
	internal sealed class ShowShopButtons : GenericGenerator<WaitForSeconds>
	{
		internal float delay;

		internal GameControl owner;

		public ShowShopButtons(float _delay, GameControl self_)
		{
			delay = _delay;
			owner = self_;
		}

		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new Enumerator(delay, owner);
		}

		[Serializable]
		internal sealed class Enumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal float delay;

			internal GameControl owner;

			public Enumerator(float _delay, GameControl self_)
			{
				delay = _delay;
				owner = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					owner.clothingButton.BringIn();
					owner.utilitiesButton.BringIn();
					owner.coinsButton.BringIn();
					owner.shopMainMenuBackButton.BringIn();
					// The BackButtonFix visibility change is started as a separate coroutine on
					// the owner, so this step ends without waiting for it to finish.
					owner.StartCoroutine_Auto(((BackButtonFix)owner.shopMainMenuBackButton.GetComponent(typeof(BackButtonFix))).SetShouldBeVisible(0.9f));
					YieldDefault(1);
					return false;
				default:
					return Yield(2, new WaitForSeconds(delay));
				}
			}
		}
	}

	[Serializable]
	internal sealed class HideShopButtons : GenericGenerator<WaitForSeconds>
	{
		internal float delay;

		internal GameControl owner;

		public HideShopButtons(float _delay, GameControl self_)
		{
			delay = _delay;
			owner = self_;
		}

		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new Enumerator(delay, owner);
		}

		[Serializable]
		internal sealed class Enumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal float delay;

			internal GameControl owner;

			public Enumerator(float _delay, GameControl self_)
			{
				delay = _delay;
				owner = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					owner.clothingButton.Dismiss();
					owner.utilitiesButton.Dismiss();
					owner.coinsButton.Dismiss();
					owner.shopMainMenuBackButton.Dismiss();
					// Mirrors ShowShopButtons: the four buttons are dismissed first, and then the
					// back button's hide step is started as its own coroutine on the owner.
					owner.StartCoroutine_Auto(((BackButtonFix)owner.shopMainMenuBackButton.GetComponent(typeof(BackButtonFix))).SetShouldBeHidden(0.4f));
					YieldDefault(1);
					return false;
				default:
					return Yield(2, new WaitForSeconds(delay));
				}
			}
		}
	}

	[Serializable]
	internal sealed class ShowUtilitiesMenuGenerator : GenericGenerator<WaitForSeconds>
	{
		internal float delay;

		internal GameControl owner;

		public ShowUtilitiesMenuGenerator(float _delay, GameControl self_)
		{
			delay = _delay;
			owner = self_;
		}

		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new Enumerator(delay, owner);
		}

		[Serializable]
		internal sealed class Enumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal float delay;

			internal GameControl owner;

			public Enumerator(float _delay, GameControl self_)
			{
				delay = _delay;
				owner = self_;
			}

			/// <summary>
			/// This enumerator has three steps. It resets the list and waits for delay, then brings
			/// in the menu and status bar and waits a fixed second, and finally updates the
			/// objective and the badges.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					owner.utilitiesMenu.BringIn();
					owner.utilitiesStatusBar.BringIn();
					// This wait is always one second whatever delay is, so the last step runs at
					// about delay plus one second. For example, a delay of 0.3 gives about 1.3
					// seconds.
					return Yield(3, new WaitForSeconds(1f));
				case 3:
					// The BuyIncreaseTongueLength objective is added only when at least one IncreaseTongueLength
					// item is owned; with zero, only the badges refresh.
					if (owner.playMan.ItemCount(EItem.IncreaseTongueLength) > 0)
					{
						owner.om.Add(EObj.BuyIncreaseTongueLength, 1f);
					}
					owner.bm.UpdateBadges();
					YieldDefault(1);
					return false;
				default:
					((UIScrollList)GameObject.Find("_UtilitiesList").GetComponent(typeof(UIScrollList))).ScrollListTo(0f);
					return Yield(2, new WaitForSeconds(delay));
				}
			}
		}
	}

	[Serializable]
	internal sealed class ShowCoinMenuGenerator : GenericGenerator<WaitForSeconds>
	{
		internal float delay;

		internal GameControl owner;

		public ShowCoinMenuGenerator(float _delay, GameControl self_)
		{
			delay = _delay;
			owner = self_;
		}

		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new Enumerator(delay, owner);
		}

		[Serializable]
		internal sealed class Enumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal float delay;

			internal GameControl owner;

			public Enumerator(float _delay, GameControl self_)
			{
				delay = _delay;
				owner = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					owner.coinMenu.BringIn();
					owner.utilitiesStatusBar.BringIn();
					owner.ShowFirstPurchasePrompt();
					YieldDefault(1);
					return false;
				default:
					// The masks and the list reset happen right away, while the menu, the status
					// bar and the first-purchase prompt wait for delay.
					owner.ShowMenuMasks();
					((UIScrollList)GameObject.Find("_CoinsList").GetComponent(typeof(UIScrollList))).ScrollListTo(0f);
					return Yield(2, new WaitForSeconds(delay));
				}
			}
		}
	}

	[Serializable]
	internal sealed class DismissMessageBox : GenericGenerator<WaitForSeconds>
	{
		internal float delay;

		internal GameControl owner;

		public DismissMessageBox(float _delay, GameControl self_)
		{
			delay = _delay;
			owner = self_;
		}

		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new Enumerator(delay, owner);
		}

		[Serializable]
		internal sealed class Enumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal float delay;

			internal GameControl owner;

			public Enumerator(float _delay, GameControl self_)
			{
				delay = _delay;
				owner = self_;
			}

			/// <summary>
			/// Only the message box dismissal is delayed, and nothing else on the owner changes.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					owner.messageBox.Dismiss();
					YieldDefault(1);
					return false;
				default:
					return Yield(2, new WaitForSeconds(delay));
				}
			}
		}
	}
}
