/// <summary>
/// Holds eight float rates for power-up, evolution, fusion and training dungeon bonuses, each
/// exposed as a plain read-write property. Every rate starts at zero, and nothing here applies or
/// limits the values, so their scale is set by the code that reads them.
/// </summary>
public class BonusData
{
		//強化　　：　経験値加算
		private float power_up_exp_bonus_rate;
		//強化　　：　価格低下
		private float power_up_price_down_rate;
		//強化　　：　大成功率
		private float power_up_success_bonus_rate;
		//進化　　：　価格低下
		private float evolution_price_down_rate;
		//合成　　：　価格低下
		private float fusion_price_down_rate;
		//育成ダンジョン：エッグドロップ加算
		private float world_dungeon_egg_drop_bonus_rate;
		//育成ダンジョン：ゴールド加算
		private float world_dungeon_gold_bonus_rate;
		//育成ダンジョン：経験値加算
		private float world_dungeon_user_exp_bonus_rate;

		/// <summary>
		/// All eight rates start at 0, so a fresh instance carries no bonus until a caller sets
		/// one.
		/// </summary>
		public BonusData()
		{
			//強化　　：　経験値加算
			power_up_exp_bonus_rate = 0;

			//強化　　：　価格低下
			power_up_price_down_rate = 0;
			//強化　　：　大成功率
			power_up_success_bonus_rate = 0;
			//進化　　：　価格低下
			evolution_price_down_rate = 0; 
			//合成　　：　価格低下
			fusion_price_down_rate = 0f;

			//育成ダンジョン：エッグドロップ加算
			world_dungeon_egg_drop_bonus_rate = 0;
			//育成ダンジョン：ゴールド加算
			world_dungeon_gold_bonus_rate = 0;
			//育成ダンジョン：経験値加算
			world_dungeon_user_exp_bonus_rate = 0;
		}
		
		//強化　　：　経験値加算
		public float PowerUpExpBonusRate
		{
			// No clamping on set: any float, including a negative one, is stored as given.
			get { return power_up_exp_bonus_rate; }
			set { power_up_exp_bonus_rate = value; }
		}
		
		//強化　　：　価格低下
		public float PowerUpPriceDownRate
		{
			get { return power_up_price_down_rate; }
			set { power_up_price_down_rate = value; }
		}

		//強化　　：　大成功率
		public float PowerUpSuccessBonusRate
		{
			get { return power_up_success_bonus_rate; }
			set { power_up_success_bonus_rate = value; }
		}


		//進化　　：　価格低下
		public float EvolutionPriceDownRate
		{
			// Evolution and fusion each keep their own price-down rate, separate from the power-up
			// one.
			get { return evolution_price_down_rate; }
			set { evolution_price_down_rate = value; }
		}

		//合成　　：　価格低下
		public float FusionPriceDownRate
		{
			get { return fusion_price_down_rate; }
			set { fusion_price_down_rate = value; }
		}


		//育成ダンジョン：エッグドロップ加算
		public float WorldDungeonEggDropBonusRate
		{
			get { return world_dungeon_egg_drop_bonus_rate; }
			set { world_dungeon_egg_drop_bonus_rate = value; }
		}
		
		//育成ダンジョン：ゴールド加算
		public float WorldDungeonGoldBonusRate
		{
			get { return world_dungeon_gold_bonus_rate; }
			set { world_dungeon_gold_bonus_rate = value; }
		}


		//育成ダンジョン：経験値加算
		public float WorldDungeonUserExpBonusRate
		{
			get { return world_dungeon_user_exp_bonus_rate; }
			set { world_dungeon_user_exp_bonus_rate = value; }
		}
        
        
        
        public void DumpLog()
        {
        }
}
