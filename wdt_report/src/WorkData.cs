/*
 * Sums time intervals, given in ticks, into fixed-width buckets between a start and an end time,
 * keeps a running total, and returns the per-bucket amounts as whole or fractional seconds. Every
 * AddTimePair call should come before the first list request, because each list is built once,
 * cached, and never rebuilt.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using KfUtil;

namespace WorkdayTimeline
{
    /// <summary>タイムアタックやカテゴリ別集計で使用するクラス</summary>
    class WorkData
    {
        /// <summary>作業名か、場所名</summary>
        internal readonly string name;
        /// <summary>作業番号（タイムアタックのため）</summary>
        internal int workNumber;
        /// <summary>合計ticks</summary>
        internal long total;
        /// <summary>時系列リストの開始点</summary>
        readonly long timeStart;
        /// <summary>時系列リストの終端点</summary>
        readonly long timeEnd;
        /// <summary>細分化の間隔</summary>
        readonly long interval;
        /// <summary>時系列リストの要素数</summary>
        readonly int indexCount;
        /// <summary>集計対象はCategoryか。 = falseならplace</summary>
        readonly bool isCategory;
        /// <summary>秒単位の時系列リストのキャッシュ</summary>
        List<int> timeListCache;
        /// <summary>秒単位の時系列リスト(float)のキャッシュ</summary>
        List<float> timeListFCache;
        /// <summary>時系列リスト。key = 細分化した時刻のindex</summary>
        readonly internal Dictionary<int, long> index2Time = new Dictionary<int, long>();

        /// <summary>コンストラクタ</summary>
        /// <param name="name">作業名か場所名</param>
        /// <param name="timeStart">時系列リストの開始時刻 (ticks)</param>
        /// <param name="timeEnd">時系列リストの終了時刻 (ticks)</param>
        /// <param name="interval">時系列リストの分解能 (ticks)</param>
        internal WorkData(string name, long timeStart, long timeEnd, long interval, bool isCategory)
        {
            this.name = name;
            this.timeStart = timeStart;
            this.timeEnd = timeEnd;
            this.interval = interval;
            this.isCategory = isCategory;

            // Integer division drops a partial trailing bucket from the count: a 1000-tick range
            // with a 300-tick interval gives 3 buckets. The interval must be non-zero.
            this.indexCount = ( int )(( timeEnd - timeStart ) / interval);
        }

        /// <summary>作業名を名前にした名前を取得(カテゴリと同じ名前を避けるため)</summary>
        internal string GetName()
        {
            return Util.GetNameOf(this.name, this.isCategory);
        }

        /// <summary>区間を時系列リストに入れる</summary>
        /// <param name="start">区間 開始時刻</param>
        /// <param name="end">区間 終了時刻</param>
        internal void AddTimePair(long start, long end)
        {
            // Starts at the bucket holding start and clips the interval to each bucket in turn.
            // With interval 60s and timeStart 0, the interval 90s–200s adds 30s to bucket 1, 60s
            // to bucket 2 and 20s to bucket 3, then stops at bucket 4, whose start of 240s is past
            // end.
            for (int index = ( int )(( start - this.timeStart ) / this.interval) ; index <= this.indexCount; ++index)
            {
                long timeS = Math.Max(GetTimeOf(index), start);
                if( end <= timeS )
                {
                    break;
                }
                long timeE = Math.Min(GetTimeOf(index + 1), end);
                // Accumulates rather than overwrites, so overlapping or repeated intervals add up
                // in the same bucket.
                long value = DictionaryUtil.GetValue(index2Time, index, 0L);
                index2Time[index] = value + (timeE - timeS);
            }
            // The total counts the whole interval, including any part that falls outside the
            // bucketed range.
            this.total += end - start;
        }

        private long GetTimeOf(int index)
        {
            return index * this.interval + this.timeStart;
        }

        /// <summary>
        /// 時系列リストを秒単位にしたものを返す
        /// </summary>
        internal List<int> GetTimeListAsSecond()
        {
            if( this.timeListCache != null )
            {
                return this.timeListCache;
            }
            List<int> result = new List<int>();
            // Only indices below indexCount are emitted, so time placed in bucket indexCount by
            // AddTimePair is left out of the list.
            for (int index = 0; index < this.indexCount; ++index )
            {
                long time = DictionaryUtil.GetValue(index2Time, index, 0L);
                // Integer division truncates each bucket to whole seconds.
                result.Add(( int )(time / TimeSpan.TicksPerSecond));
            }
            this.timeListCache = result;
            return result;
        }

        internal List<float> GetTimeListAsSecondF()
        {
            if (this.timeListFCache != null)
            {
                return this.timeListFCache;
            }
            List<float> result = new List<float>();
            for (int index = 0 ; index < this.indexCount; ++index)
            {
                // Reading the ticks as double keeps fractions of a second.
                double time = DictionaryUtil.GetValue(index2Time, index, 0L);
                result.Add(( float )(time / TimeSpan.TicksPerSecond));
            }
            this.timeListFCache = result;
            return result;
        }

    }
}
