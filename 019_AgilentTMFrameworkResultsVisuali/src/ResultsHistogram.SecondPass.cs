namespace Agilent.TMFramework.ResultsVisualization
{
    public partial class ResultsHistogram
    {
        private partial class SecondPassStatistics
        {
            /// <summary>
            /// Counts one value of the second pass: its bucket around the first pass's mean, the
            /// largest bucket count, and the sample kept for the W-test (one more than the
            /// W-test takes, so that a larger sample makes it step aside).
            /// </summary>
            private void AddValue(double value)
            {
                int bucket = FindBucket(value, m_mean, m_bucketRange);
                m_bucketCounts[bucket]++;
                if (m_bucketCounts[bucket] > m_singleBucketMaxCount)
                {
                    m_singleBucketMaxCount = m_bucketCounts[bucket];
                }
                if (m_wTestValues.Count <= c_wTestMaximum)
                {
                    m_wTestValues.Add(value);
                }
            }
        }
    }
}
