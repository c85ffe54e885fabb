/*
 * Runs a three-round safe-picking bonus. Round 1 adds a coin prize, round 2 a multiplier, and
 * round 3 rolls a jackpot; the payout is coins × multiplier + jackpot. StartGame resets the
 * totals, opens all safes and subscribes to safe and pickup clicks. Each pick locks every safe,
 * reveals the prize and schedules the next round two seconds later. Collecting, by the pickup
 * button or automatically after round 3, calls CloseGame and then credits the payout through
 * IGame.
 */
namespace SlotCore
{
	using System.Collections.Generic;
	using UnityEngine;

	public class SafeGameLogic
	{
		private SafeGameView _slotView;

		private IGame _game;

		private SafePrize type;

		private int currentCoin;

		private int currentMulti;

		private int currentJackpot;

		/// <summary>
		/// Only the timer that starts round 3 is kept, so CloseGame can stop it when the player
		/// collects during the two-second wait.
		/// </summary>
		private UTimer roundTimer;

		/// <summary>
		/// Each entry pairs a chance with a prize. The weights in each list add up to 100, and
		/// GetPrize walks them cumulatively.
		/// </summary>
		private List<ChanceItem<int> > coinsPrizeList = new List<ChanceItem<int>>() { new ChanceItem<int>(20, 100), new ChanceItem<int>(20, 250), new ChanceItem<int>(20, 500), new ChanceItem<int>(20, 750), new ChanceItem<int>(20, 1000) };

		private List<ChanceItem<int> > multiPrizeList = new List<ChanceItem<int>>() { new ChanceItem<int>(20, 1), new ChanceItem<int>(20, 2), new ChanceItem<int>(20, 3), new ChanceItem<int>(20, 4), new ChanceItem<int>(20, 5) };

		private List<ChanceItem<int> > jackpotPrizeList = new List<ChanceItem<int>>() { new ChanceItem<int>(30, 10000), new ChanceItem<int>(70, 0) };

		public SafeGameLogic(SafeGameView slotView, IGame game)
		{
			_slotView = slotView;
			_game = game;
		}

		public void StartGame()
		{
			type = SafePrize.COINS;

			currentCoin = 0;

			currentMulti = 0;

			currentJackpot = 0;

			UpLevel();

			_slotView.buttonPickup.gameObject.SetActive(false);

			_slotView.buttonPickup.OnClick += ClickPickup;

			_slotView.SafeItemsList.ForEach(delegate(SafeItem element)
			{
				element.onClick += ClickSafe;
			});

			// The spin and lobby buttons are hidden after a short delay; CloseGame shows them
			// again.
			UTimer.SetTimeout(delegate
			{
				_slotView.buttonSpin.gameObject.SetActive(false);

				_slotView.buttonLobby.gameObject.SetActive(false);
			}, 0.4f);

			_slotView.ShowRound("Round 1");
		}

		public void CloseGame()
		{
			if (roundTimer != null)
			{
				roundTimer.Stop();
			}

			_slotView.SafeItemsList.ForEach(delegate(SafeItem element)
			{
				element.onClick -= ClickSafe;
			});

			_slotView.buttonPickup.OnClick -= ClickPickup;

			_slotView.SafeItemsList.ForEach(delegate(SafeItem obj)
			{
				obj.CloseSafe();

				obj.SetState(false);
			});

			_slotView.HideWin();

			_slotView.buttonPickup.gameObject.SetActive(false);

			_slotView.buttonLobby.gameObject.SetActive(true);

			_slotView.buttonSpin.gameObject.SetActive(true);
		}

		private void ClickSafe(SafeItem item)
		{
			switch (type)
			{
				case SafePrize.COINS:
					LogicCoins(item);
					break;
				case SafePrize.MULTIPLIER:
					LogicMultiplier(item);
					break;
				case SafePrize.JACKPOT:
					LogicJackpot(item);
					break;
			}
		}

		private void ClickPickup()
		{
			CloseGame();

			_slotView.StartSuperGame(false);

			// For example, 500 coins, a multiplier of 3 and a 10000 jackpot pay 500 × 3 + 10000 =
			// 11500.
			_game.AddBalance(currentCoin * currentMulti + currentJackpot);
		}

		private void LogicCoins(SafeItem item)
		{
			int idx = GetPrize(coinsPrizeList);

			currentCoin += coinsPrizeList[idx].Prize;

			item.ShowPrize(type, _slotView.GetSprite(type, idx));

			_slotView.SafeItemsList.ForEach(delegate(SafeItem element)
			{
				element.SetState(false);
			});

			type = SafePrize.MULTIPLIER;

			UTimer.SetTimeout(delegate
			{
				UpLevel();

				_slotView.ShowRound("Round 2");

			}, 2f);

			_slotView.ShowWin(currentCoin);
		}

		private void LogicMultiplier(SafeItem item)
		{
			int idx = GetPrize(multiPrizeList);

			currentMulti += multiPrizeList[idx].Prize;

			item.ShowPrize(type, _slotView.GetSprite(type, idx));

			_slotView.SafeItemsList.ForEach(delegate(SafeItem element)
			{
				element.SetState(false);
			});
			type = SafePrize.JACKPOT;

			_slotView.ShowWin(currentCoin * currentMulti);

			// Collecting becomes possible only after the multiplier round, before the jackpot
			// roll.
			_slotView.buttonPickup.gameObject.SetActive(true);

			roundTimer = UTimer.SetTimeout(delegate
			{
				UpLevel();

				_slotView.ShowRound("Round 3");

				_slotView.StartSuperGame(true);
			}, 2f);
		}

		private void LogicJackpot(SafeItem item)
		{
			int idx = GetPrize(jackpotPrizeList);

			currentJackpot += jackpotPrizeList[idx].Prize;

			item.ShowPrize(type, _slotView.GetSprite(type, idx));

			_slotView.SafeItemsList.ForEach(delegate(SafeItem element)
			{
				element.SetState(false);
			});

			// An empty jackpot wipes the coins and multiplier, so the round-3 payout is then 0.
			if (currentJackpot == 0)
			{
				currentMulti = 0;

				currentCoin = 0;
			}

			_slotView.ShowWin(currentCoin * currentMulti + currentJackpot);

			_slotView.buttonPickup.gameObject.SetActive(false);

			// Round 3 collects by itself two seconds after the pick.
			UTimer.SetTimeout(ClickPickup, 2f);
		}

		private int GetPrize(List<ChanceItem<int> > prizes)
		{
			// roll is 0–98. With coin weights of 20 each, rolls 0–19 pick 100, rolls 20–39 pick
			// 250, and roll 85 picks 1000. For the jackpot list, a roll below 30 wins 10000.
			int roll = Random.Range(0, 99);

			int currentChanceCount = 0;

			int idx = 0;

			foreach (var item in prizes)
			{
				currentChanceCount += item.Chance;

				if (roll < currentChanceCount)
					return idx;

				idx++;
			}

			return 0;
		}

		private void UpLevel()
		{
			_slotView.SafeItemsList.ForEach(delegate(SafeItem obj)
			{
				obj.CloseSafe();

				obj.SetState(true);
			});
		}
	}
}
