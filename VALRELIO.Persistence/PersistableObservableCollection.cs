/*
 * Same write-through observable collection as the backup variant, but backed by Repository. It
 * loads from GetAll on construction and changes the list only after the repository call.
 */
using VALRELIO.Entities;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace VALRELIO.Persistence {
    public class PersistableObservableCollection<T> : ObservableCollection<T> where T : BaseEntity {
        public PersistableObservableCollection()
            : base(Repository.GetInstance().GetAll<T>()) { }

        /// <summary>
        /// Bulk append that skips per-item events, then raises Count, indexer and a single Reset
        /// notification, so bound views refresh once.
        /// </summary>
        public void AddRange(IEnumerable<T> range) {
            foreach (var item in range) {
                this.Items.Add(item);
            }

            OnPropertyChanged(new PropertyChangedEventArgs("Count"));
            OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        public void Reset(IEnumerable<T> range) {
            this.Items.Clear();
            this.AddRange(range);
        }

        public void InsertOrUpdate(T item, bool insertAlsoInCollection = true) {
            bool wasNew = (item.Id == 0);

            bool saved = Repository.GetInstance().InsertOrUpdate<T>(item);

            if (saved && wasNew && insertAlsoInCollection) {
                this.Add(item);
            }
        }

        /// <summary>
        /// The repository delete runs first; if it throws, the item stays in the list.
        /// </summary>
        public void Delete(T item) {
            Repository.GetInstance().Delete<T>(item.Id);
            this.Remove(item);
        }

        /// <summary>
        /// Reconnect runs before GetAll, and Reset then replaces the whole contents with the
        /// result.
        /// </summary>
        public void Reload() {
            Repository.GetInstance().Reconnect();
            this.Reset(Repository.GetInstance().GetAll<T>());
        }
    }
}
