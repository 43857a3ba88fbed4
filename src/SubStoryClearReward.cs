/*
 * Holds the title and reward list shown when a sub story's clear reward is received.
 */
using UnityEngine;
/**
 * サブストーリーイベントのクリア報酬データ
 * @class SubStoryClearReward
 */
public class SubStoryClearReward {
	private string title;
	private AssetData[] rewards;

	public SubStoryClearReward( ) {
		title = string.Empty;
		// Empty array, not null, until rewards are assigned.
		rewards = new AssetData[ 0 ];
	}

	public string Title {
		get{ return title; }
		set{ title = value; }
	}
	public AssetData[] Rewards {
		get{ return rewards; }
		set{ rewards = value; }
	}

	public void DumpLog() {
	}
}
