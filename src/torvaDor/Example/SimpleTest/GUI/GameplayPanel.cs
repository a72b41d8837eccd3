/*
 * Keeps one widget per displayed token, keyed by token id, under a scrolling content transform,
 * and turns toggle selections into bulk reveal or cancel requests. Tokens arrive through
 * SetTokenList, which clears and then rebuilds the list, or one at a time through AddToken and
 * RemoveToken. Awake must run before any of these, since it creates the dictionary they all use.
 * Bulk requests go to the TorvaDorManager singleton, with the DemoSceneManager's completion
 * handler as the callback.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using torvaDor.Data;
using torvaDor.Example.SimpleTest.GUI.Widgets;
using torvaDor.Utilities;
using torvaDor.Utilities.Debugging;

namespace torvaDor.Example.SimpleTest.GUI
{
	public class GameplayPanel : MonoBehaviour
	{
		/// <summary>
		/// Adding a token whose id is already present replaces the entry for that id.
		/// </summary>
		private Dictionary<string, TokenDetailsWidget> tokenWidgets;

		public RectTransform scrolledContent;
		public TokenDetailsWidget tokenDetailWidgetPrefab;

		private void Awake()
		{
			tokenWidgets = new Dictionary<string, TokenDetailsWidget>();
		}

		public void SetTokenList(Token[] tokens)
		{
			this.ClearTokens();
			this.AddTokens(tokens);
		}

		public void AddTokens(Token[] tokens)
		{
			for (int i = 0; i < tokens.Length; ++i)
				this.AddToken(tokens[i]);
		}

		public void AddToken(Token token)
		{
			TokenDetailsWidget old;
			if (tokenWidgets.TryGetValue(token.id, out old))
				Destroy(old.gameObject);
			var widget = Instantiate(tokenDetailWidgetPrefab);
			// Parenting under scrolledContent places the new widget inside the scrolled list.
			widget.transform.SetParent(scrolledContent);
			widget.token = token;
			tokenWidgets[token.id] = widget;
		}

		public void RemoveTokens(string[] tokenIds)
		{
			DebugManager.Log("GameplayPanel::RemoveTokens");
			for (int i = 0; i < tokenIds.Length; ++i)
				this.RemoveToken(tokenIds[i]);
		}

		public void RemoveToken(Token token)
		{
			DebugManager.Log("GameplayPanel::RemoveToken(Token)");
			this.RemoveToken(token.id);
		}

		public void RemoveToken(string tokenId)
		{
			// The id must be present, since the dictionary indexer throws KeyNotFoundException
			// otherwise. Destroy removes the GameObject at the end of the frame.
			Destroy(tokenWidgets[tokenId].gameObject);
			tokenWidgets.Remove(tokenId);
		}

		public void ClearTokens()
		{
			DebugManager.Log("GameplayPanel::ClearTokens");
			foreach (var kv in tokenWidgets)
				Destroy(kv.Value.gameObject);
			// The dictionary is cleared after the loop, not entry by entry inside it, because
			// changing it during enumeration would throw.
			tokenWidgets.Clear();
		}

		public void OnSelectAllTokensButtonClicked()
		{
			foreach (var kv in tokenWidgets)
				kv.Value.isSelected = true;
		}
		
		public void OnDeselectAllTokensButtonClicked()
		{
			foreach (var kv in tokenWidgets)
				kv.Value.isSelected = false;
		}

		public void OnRevealSelectedTokens()
		{
			// Each selected token id maps to the action "reveal". With nothing selected,
			// RevealTokens is still called, with an empty map.
			var actionsByTokenId = new Dictionary<string, string>();
			foreach (var kv in tokenWidgets)
				if (kv.Value.isSelected)
					actionsByTokenId.Add(kv.Value.token.id, torvaDor.Configuration.TOKEN_ACTION_REVEAL);

			PersistentSingleton<TorvaDorManager>.Instance.RevealTokens(actionsByTokenId, "Test GUI Reveal Selected Tokens button pressed", PersistentSingleton<DemoSceneManager>.Instance.OnBulkRemoveTokenActionFinished);
		}
		
		public void OnCancelSelectedTokens()
		{
			List<string> tokenIds = new List<string>();
			foreach (var kv in tokenWidgets)
				if (kv.Value.isSelected)
					tokenIds.Add(kv.Value.token.id);

			PersistentSingleton<TorvaDorManager>.Instance.CancelTokens(tokenIds.ToArray(), "Test GUI Cancel Selected Tokens button pressed", PersistentSingleton<DemoSceneManager>.Instance.OnBulkRemoveTokenActionFinished);
		}
	}
}
