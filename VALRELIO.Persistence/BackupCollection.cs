/*
 * Keeps an observable, bindable list of entities in step with BackupRepository. The constructor
 * fills the list from GetAll. InsertOrUpdate, Delete and Reload call the repository first and
 * change the list only afterwards, so bound views reflect what the repository was asked to store.
 */
using VALRELIO.Entities;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace VALRELIO.Persistence
{
    public class BackupCollection<T> : ObservableCollection<T> where T : BaseEntity
    {
        public BackupCollection()
            : base(BackupRepository.GetInstance().GetAll<T>())
        { }

        /// <summary>
        /// Appends straight to Items so no per-item events fire, then raises one Count, one indexer
        /// and one Reset notification. Listeners rebuild once, even when the range is empty.
        /// </summary>
        public void AddRange(IEnumerable<T> range)
        {
            foreach (var item in range)
            {
                this.Items.Add(item);
            }

            OnPropertyChanged(new PropertyChangedEventArgs("Count"));
            OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        public void Reset(IEnumerable<T> range)
        {
            this.Items.Clear();
            this.AddRange(range);
        }

        public void InsertOrUpdate(T item, bool insertAlsoInCollection = true)
        {
            // Id 0 marks an unsaved entity. An item with Id 5 is only updated and is never added a
            // second time.
            bool wasNew = (item.Id == 0);

            bool saved = BackupRepository.GetInstance().InsertOrUpdate<T>(item);

            if (saved && wasNew && insertAlsoInCollection)
            {
                this.Add(item);
            }
        }

        public void Delete(T item)
        {
            BackupRepository.GetInstance().Delete<T>(item.Id);
            this.Remove(item);
        }

        public void Reload()
        {
            BackupRepository.GetInstance().Reconnect();
            this.Reset(BackupRepository.GetInstance().GetAll<T>());
        }
    }
}
