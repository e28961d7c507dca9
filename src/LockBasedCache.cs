/*
 * Reference-counted cache of items by string key: Lock and GetAndLock each add one to a key's
 * count, and each Unlock removes one and drops the entry at zero.
 */
using System.Collections.Generic;

public class LockBasedCache<T> where T : class {
    private Dictionary<string, Item<T>> data = new Dictionary<string, Item<T>>();

    /// <summary>
    /// A new key starts at 1; an existing key gains one and its item is replaced.
    /// </summary>
    public T Lock(string key, T item) {
        Item<T> cacheItem;
        if (data.TryGetValue(key, out cacheItem)) {
            cacheItem.locks++;
            cacheItem.data = item;
        } else {
            data.Add(key, new Item<T>(item));
        }

        return item;
    }

    public void DebugToConsole() {
        Dictionary<string, Item<T>>.Enumerator e = data.GetEnumerator();
        while (e.MoveNext()) {
        }
    }

    public T GetAndLock(string key) {
        Item<T> cacheItem;
        if (data.TryGetValue(key, out cacheItem)) {
            cacheItem.locks++;
            return cacheItem.data;
        }
        return null;
    }

    /// <summary>
    /// Unknown keys are ignored; after Lock twice and Unlock once the item stays.
    /// </summary>
    public void Unlock(string key) {
        Item<T> cacheItem;
        if (data.TryGetValue(key, out cacheItem)) {
            cacheItem.locks--;
            if (cacheItem.locks <= 0) {
                data.Remove(key);
            }
        }
    }

    private class Item<U> {
        public Item(U data) {
            this.data = data;
        }

        public U data;
        public int locks = 1;
    }
}
