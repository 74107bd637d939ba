namespace SelriTra.Utils
{
    /// <summary>
    /// List that has a Key property for grouping purposes
    /// </summary>
    public class GroupedList<K, T> : System.Collections.Generic.List<T>
    {
        /// <summary>
        /// Gets the unique key for this group
        /// </summary>
        /// <value>The key.</value>
        public K Key { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="T:SelriTra.Utils.GroupedList`2"/> class.
        /// </summary>
        /// <param name="key">Key.</param>
        /// <param name="items">Items.</param>
        public GroupedList(K key, System.Collections.Generic.IEnumerable<T> items)
        {
            // Items are copied once here, so later changes to the source sequence do not show up
            // in this group.
            Key = key;
            foreach (var item in items)
                this.Add(item);
        }

        /// <summary>
        /// Leaves Key at its default value, because Key can only be set by the other constructor.
        /// </summary>
        public GroupedList()
        {
        }
    }
}
