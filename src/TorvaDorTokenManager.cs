/*
 * Keeps the game's reward tokens: a queue of tokens available to collect, the tokens the player
 * picked up, the tokens already sent for reveal, and the money earned this session. Start
 * subscribes to the SDK's token list updates, which enqueue new tokens; PickupToken records a
 * collected one and raises TokenPickupEvent with the running total; RevealTokens sends all
 * picked-up tokens through TorvaDorManager and reports back through one stored callback. Tokens in
 * the revealed list are never queued or picked up again.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using torvaDor;
using torvaDor.Data;
using torvaDor.Utilities;

public class TorvaDorTokenManager
{
	public delegate void TokenPickupDelegate(float tokenValue, float totalMoneyEarned);
	public delegate void RevealTokenDelegate(bool res, string error);
	
	public event TokenPickupDelegate TokenPickupEvent;
	
	// Queue
	private Queue<Token> tokenQueue = new Queue<Token>();
	
	private List<Token> pickedUpTokens = new List<Token>();
	private List<Token> RevealedTokens = new List<Token>();
	
	/// <summary>
	/// OldTokens snapshots the queue before the last push or free pickup; SessionTokens holds the
	/// last pushed list; pickups remove from both, so their counts shrink as the player collects.
	/// </summary>
	private List<Token> OldTokens = new List<Token>();
	private List<Token> SessionTokens = new List<Token>();
	
	// Money earned in this game session
	private float currentMoneyEarned; 
	
	// Callback 
	private RevealTokenDelegate revealTokenCallback;
	
	// Singleton Instance
	private static TorvaDorTokenManager instance = null;			
	public static TorvaDorTokenManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new TorvaDorTokenManager();
			}			
			return instance;
		}
	}
	
	private TorvaDorTokenManager()
	{
	
	}	
	
	public void Release()
	{
		torvaDor.TorvaDorManager.Instance.TokenListUpdated -= OnTokenListUpdated;
		// The next Instance read builds a fresh, unsubscribed manager that needs Start again.
		instance = null;
	}
		
	public void Start()
	{
		torvaDor.TorvaDorManager.Instance.TokenListUpdated += OnTokenListUpdated;
		Clear();
	}
	
	public void Clear()
	{
		currentMoneyEarned = 0f;
		tokenQueue.Clear();
		pickedUpTokens.Clear();
		// OldTokens, SessionTokens and the reveal callback are kept.
		RevealedTokens.Clear();
	}
		
	void OnError(string error)
	{	
		// The callback gets false on error, with the message defaulting when null; success passes
		// true and an empty string.
		if (revealTokenCallback != null)
			revealTokenCallback(false, error != null ? error : "An unknown error ocurred.");
	}
	
	void OnTokenListUpdated(Token[] tokens)
	{
        if (tokens != null)
        {
            foreach (var token in tokens)
            {
                Debug.Log(token.id);
                Debug.Log(token.status);
                Debug.Log(token.denomination);
                Debug.Log(token.expiration);
                Debug.Log(token.tokenType);
                Debug.Log(token.value);
            }
            PushTokens(tokens);
        }
	}
	
	public void PushTokens(Token[] tokens)
	{
		OldTokens.Clear();
		OldTokens.AddRange(this.tokenQueue);
		// Push all the tokens onto the queue
		for (int i = 0; i < tokens.Length; i++)
		{
			// Contains uses the Token type's equality, so repeats within the list or tokens
			// already queued are added once.
			if (tokens[i] != null && tokenQueue.Contains(tokens[i]) == false && RevealedTokens.Contains(tokens[i]) == false)
			{
				tokenQueue.Enqueue(tokens[i]);
			}
		}
		SessionTokens.Clear();
		SessionTokens.AddRange(tokens);
	}
	
	public float GetTokensValueTotal()
	{
		float total = 0;
		foreach(Token t in tokenQueue)
        {
			if (t != null)
            {
				total += t.value;
			}
		}
		return total;
	}
	
	public void PushToken(Token t)
	{
		if (t != null && tokenQueue.Contains(t) == false && RevealedTokens.Contains(t) == false)
		{
			tokenQueue.Enqueue(t);
		}
	}
		
	public Token PopToken()
	{
		// Dequeue throws InvalidOperationException on an empty queue; check TokensCount first.
		return tokenQueue.Dequeue();
	}
	
	public int TokensCount
	{
		get { return tokenQueue.Count; }
	}

	
	public int TokensOldCount ()
	{
		return OldTokens.Count;
	}
	
	public int TokensSessionCount ()
	{
		return SessionTokens.Count;
	}
	
	public void PickupAllFreeTokens()
	{
		// Loop through the token queue and get all the free tokens.  We save the rest for later display
		List<Token> tempList = new List<Token>();
		
		while (tokenQueue.Count > 0)
		{
			Token t = tokenQueue.Dequeue();
			if (t != null && RevealedTokens.Contains(t) == false)
			{
				// Tokens worth zero or less count as free and go straight to picked up; valued
				// ones are put back in order. E.g. queue [0, 5, 0, 2] leaves [5, 2] queued and two
				// tokens picked up.
				if (t.value <= 0)
				{
					if (pickedUpTokens.Contains(t) == false)
						pickedUpTokens.Add(t);
				}
				else if (tempList.Contains(t) == false)
				{
					tempList.Add(t);
				}
			}
		}
		
		foreach(Token t in tempList)
		{
			if (tokenQueue.Contains(t) == false && RevealedTokens.Contains(t) == false)
			{
				tokenQueue.Enqueue(t);
			}
		}
		
		OldTokens.Clear();
		OldTokens.AddRange(this.tokenQueue);
		SessionTokens.Clear();
	}
	
	
	
	public void RevealTokens(RevealTokenDelegate callback)
	{
		this.revealTokenCallback = callback;
		foreach(Token t in pickedUpTokens)
		{
			if (RevealedTokens.Contains(t) == false)
				RevealedTokens.Add(t);
			
			Debug.Log(t.id);
			Debug.Log(t.status);
			Debug.Log(t.denomination);
			Debug.Log(t.expiration);
			Debug.Log(t.tokenType);
			Debug.Log(t.value);
		}
		// Tokens are marked revealed before the request is sent, so even a failed reveal keeps
		// them out of the queue.
		TorvaDorManager.Instance.RevealTokens(pickedUpTokens.ToArray(), OnRevealTokens, OnError);
		pickedUpTokens.Clear();
	}
	
	public bool PickupToken(Token token)
	{
		if (token == null)
		{
			Debug.LogError(("TorvaDorTokenManager.PickupToken() error token was null"));
			return false;
		}
		if (RevealedTokens.Contains(token) == false)
		{
			Debug.Log(token.id);
			Debug.Log(token.status);
			Debug.Log(token.denomination);
			Debug.Log(token.expiration);
			Debug.Log(token.tokenType);
			Debug.Log(token.value);
			// No duplicate check here: picking the same unrevealed token twice adds it and its
			// value twice.
			pickedUpTokens.Add(token);
			currentMoneyEarned += token.value;
			if (TokenPickupEvent != null)
			{
				TokenPickupEvent(token.value, currentMoneyEarned);
			}
		}
		else
		{
			Debug.LogError(("TorvaDorTokenManager.PickupToken() error token was revealed id:" + token.id));
			return false;
		}
			
		if (OldTokens.Contains(token))
		{
			OldTokens.Remove(token);
		}
		
		if (SessionTokens.Contains(token))
		{
			SessionTokens.Remove(token);
		}
		return true;
	}
	
	public float MoneyEarned
	{
		get { return currentMoneyEarned; }
	}
	
	public void ResetMoneyEarned()
	{
		currentMoneyEarned = 0;
	}
	
	void OnRevealTokens() 
	{
		if (revealTokenCallback != null)
			revealTokenCallback(true, string.Empty);
	}
}
