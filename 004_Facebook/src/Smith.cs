/*
 * Runs the arrow production queue kept in TinyData.Instance.SmithJobs, where each job has an
 * absolute end time in UTC ticks. AddToQueue charges gold and creates one job for each arrow.
 * ClaimArrows moves finished jobs into the arrow inventory and relies on the jobs being ordered by
 * end time. RemoveFromQueue refunds arrows and shifts later jobs earlier. Capacity is the default
 * store limit plus the smith level times the RewardInt of the store-upgrade item, and a speed-up
 * costs one gem for each remaining minute.
 */
using System;
public static class Smith
{
    public const int ERROR_STORE_TOO_MANY_PRODUCT = -1;

    public const int ERROR_STORE_LIMIT_REACHED = -2;

    /// <summary>
    /// With a limit of one, a queue that already holds jobs cannot accept a different arrow type.
    /// </summary>
    public const int MaxArrowThatCanBeProduced = 1;
    private const string ID_STOREUPGRADE = "store_upgrade";

    public const int NormalCount = 10;

    public const int SpecialCount = 5;

    private static Item s_storeUpgradeItem;

    public static int ArrowsQuantityWithPoduction
    {
        get
        {
            return TinyData.Instance.SmithJobs.Count;
        }
    }

    public static Item StoreUpgradeItem
    {
        get
        {
            // A failed lookup leaves the cache null, so the search is repeated on the next access.
            var result = s_storeUpgradeItem;
            if (result == null)
            {
                result = ItemSettings.Instance.Items.Find(p => p.ID == ID_STOREUPGRADE);
                s_storeUpgradeItem = result;
            }
            return result;
        }
    }

    public static int QuantityBasedOnLevel(int level)
    {
        return level * StoreUpgradeItem.RewardInt;
    }

    public static int MaxQuantityBasedOnLevel
    {
        get
        {
            // Example: a store limit of 10, smith level 2 and a RewardInt of 5 give a capacity of
            // 20 queued arrows.
            return ItemSettings.Instance.DefaultStoreLimit + TinyData.Instance.SmithLevel * StoreUpgradeItem.RewardInt;
        }
    }

    public static int MaxQuantityBasedOnNextLevel
    {
        get
        {
            return ItemSettings.Instance.DefaultStoreLimit + (TinyData.Instance.SmithLevel + 1) * StoreUpgradeItem.RewardInt;
        }
    }

    public static bool CanSpeedUp
    {
        get
        {
            return TinyData.Instance.Premium >= SpeedUpGemCost;
        }
    }

    public static int SpeedUpGemCost
    {
        get
        {
            if (TinyData.Instance.SmithJobs.Count > 0)
            {
                // The remaining ticks of the last job times 1E-07 give seconds; divided by 60 and
                // rounded up, 150 s left costs 3 gems.
                return (int)Math.Ceiling(((TinyData.Instance.SmithJobs.LastOrDefault().EndTick - System.DateTime.UtcNow.Ticks) * 1E-07f) / 60);
            }
            else
            {
                return 0;
            }

        }
    }

    public static bool IsEnoughCurrency(int type, int quantity)
    {
        var info = Arrows.GetCachedInfo(type);
        return info.PriceInt * quantity <= TinyData.Instance.Gold;
    }

    public static void AddToQueue(int type, int quantity)
    {
        // Outside these tutorial steps, finished jobs are claimed first so the queue holds only
        // pending work.
        if (!TutorialManager.Tutorial_Smith_Produce && !TutorialManager.Tutorial_Bow_Produce)
        {
            ClaimArrows();
        }

        var info = Arrows.GetCachedInfo(type);


        // A DateTime tick is 100 ns, so seconds are multiplied by 10,000,000; for example, 30 s
        // becomes 300,000,000 ticks.
        long duration = info.ProductionDuration * 10000000L;
        for (int i = 0; i < quantity; i++)
        {
            // A new arrow goes right after the last job of its type, and every later job is pushed
            // back by its duration, so end times stay ordered.
            int index = TinyData.Instance.SmithJobs.FindLastIndex(p => p.InternalType == type);
            if (index >= 0)
            {
                TinyData.Instance.SmithJobs.Insert(index + 1, new SpecialArrow()
                {
                    InternalType = type,
                    Quantity = 1,
                    Duration = duration,
                    EndTick = TinyData.Instance.SmithJobs[index].EndTick + duration
                });

                for (int j = index + 2, count = TinyData.Instance.SmithJobs.Count; j < count; j++)
                {
                    TinyData.Instance.SmithJobs[j].EndTick += duration;
                }
            }
            else
            {
                // When no job of this type exists, the arrow starts after the last job ends, or
                // from now if the queue is empty.
                TinyData.Instance.SmithJobs.Add(new SpecialArrow()
                {
                    InternalType = type,

                    Quantity = 1,
                    Duration = duration,
                    EndTick = (TinyData.Instance.SmithJobs.Count > 0 ? TinyData.Instance.SmithJobs.LastOrDefault().EndTick : System.DateTime.UtcNow.Ticks) + duration

                });
            }

            // Gold is charged once for each queued arrow.
            TinyData.Instance.GoldEvent -= info.PriceInt;
        }

        TinyData.Save();
    }

    public static void ClaimArrows(bool forceClaim = false)
    {
        var jobs = TinyData.Instance.SmithJobs;
        SpeedUpStat speedUpStat = null;
        if (forceClaim)
        {
            speedUpStat = new SpeedUpStat()
            {
                SessionID = TinyData.GetCurrentSessionID,
                Price = SpeedUpGemCost
            };
        }

        bool isChanged = false;
        var currentTick = System.DateTime.UtcNow.Ticks;
        int removeTo = -1;
        for (int i = 0, count = jobs.Count; i < count; i++)
        {
            // Jobs are claimed from the front up to the first unfinished one; a forced claim takes
            // all of them.
            if (forceClaim || currentTick > jobs[i].EndTick)
            {
                var specialArrow = TinyData.Instance.Arrows.Find(p => p.InternalType == jobs[i].InternalType);
                if (specialArrow == null)
                {
                    specialArrow = new SpecialArrow()
                    {
                        InternalType = jobs[i].InternalType
                    };
                    TinyData.Instance.Arrows.Add(specialArrow);
                }

                int quantity = jobs[i].Quantity;
                specialArrow.Quantity += quantity;
                DailyMissionManager.Consume(specialArrow.Info.ManufactureType, quantity);
                if (forceClaim)
                    speedUpStat.SpeedUpArrows.Add(new ArrowItemStat()
                    {
                        ArrowType = jobs[i].InternalType,
                        ArrowQuantity = quantity
                    });
                // Removal waits until after the loop so that indices stay valid; the claimed jobs
                // are all at the front, so removing index 0 removeTo + 1 times drops exactly those
                // jobs.
                removeTo = i;
                isChanged = true;
            }
            else
            {
                break;
            }
        }


        if (forceClaim)
        {
            TinyData.Instance.SpeedUpStats.Add(speedUpStat);
            // The gem cost is read here, before the jobs are removed, because it is computed from
            // the end time of the last queued job.
            TinyData.Instance.PremiumEvent -= SpeedUpGemCost;
        }

        for (int i = 0; i <= removeTo; i++)
        {
            TinyData.Instance.SmithJobs.RemoveAt(0);
        }

        if (isChanged)
        {
            TinyData.Save();
        }
    }

    internal static void GetReadyForBowTutorial()
    {
        ClaimArrows(true);
        // After the forced claim the queue is empty, so this is capacity minus SpecialCount; a
        // negative value, such as capacity 3 giving -2, is taken off the quantity of the first
        // arrow.
        var remainingForProduction = MaxQuantityBasedOnLevel - (ArrowsQuantityWithPoduction + Smith.SpecialCount);
        if (remainingForProduction < 0)
        {
            TinyData.Instance.Arrows[0].Quantity += remainingForProduction;
        }

        // A player with fewer than NormalCount gems receives NormalCount more.
        if (TinyData.Instance.Premium < Smith.NormalCount)
        {
            TinyData.Instance.PremiumEvent += Smith.NormalCount;
        }

        TinyData.Save();
    }

    internal static int MaxQuantityThatCanBeProduced(int type)
    {

        int quantityInQueueForType = 0;
        int types = 0;

        int oldType = -1;
        for (int i = 0, count = TinyData.Instance.SmithJobs.Count; i < count; i++)
        {
            if (oldType != TinyData.Instance.SmithJobs[i].InternalType)
            {
                oldType = TinyData.Instance.SmithJobs[i].InternalType;
                types++;

            }
            if (oldType == type) quantityInQueueForType++;
        }

        // Returns -1 when the queue holds jobs but none of the requested type.
        if (types >= Smith.MaxArrowThatCanBeProduced && quantityInQueueForType == 0)
            return ERROR_STORE_TOO_MANY_PRODUCT;

        var info = Arrows.GetCachedInfo(type);
        int maxQuantityAllowedForProduce = info.ProductionQuantity;
        var current = ArrowsQuantityWithPoduction;
        if (current >= MaxQuantityBasedOnLevel)
        {
            return ERROR_STORE_LIMIT_REACHED;
        }

        // Otherwise the result is the free capacity, capped by the batch size of the arrow:
        // capacity 20, 15 queued and a ProductionQuantity of 10 allow 5.
        return System.Math.Min(MaxQuantityBasedOnLevel - (current), maxQuantityAllowedForProduce);
    }

    internal static void RemoveFromQueue(int type)
    {
        var info = Arrows.GetCachedInfo(type);
        var amount = info.ProductionQuantity;
        // Removes up to ProductionQuantity jobs of this type, newest first; when none is left, the
        // remaining passes do nothing.
        for (int i = 0; i < amount; i++)
        {
            int index = TinyData.Instance.SmithJobs.FindLastIndex(p => p.InternalType == type);
            if (index == -1) continue;

            // For the front job, only the time still left from now is taken back; any other job
            // gives its full duration back to the jobs after it.
            long duration = (index > 0) ? (TinyData.Instance.SmithJobs[index].Duration) : (TinyData.Instance.SmithJobs[index].EndTick - System.DateTime.UtcNow.Ticks);
            TinyData.Instance.SmithJobs.RemoveAt(index);

            for (int j = index, count = TinyData.Instance.SmithJobs.Count; j < count; j++)
            {
                TinyData.Instance.SmithJobs[j].EndTick -= duration;
            }
            // Each removed arrow refunds its gold price.
            TinyData.Instance.GoldEvent += info.PriceInt;
        }

        TinyData.Save();
    }
}
