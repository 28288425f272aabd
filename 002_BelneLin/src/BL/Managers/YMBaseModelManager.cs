/*
 * Keeps an in-memory list of models of one type, optionally mirrored in YMDatabase, and provides
 * the bookkeeping used by sync. A model is matched by ID, the local key set when it is saved to
 * disk, or otherwise by RecNum, the server key; a RecNum of 0 or less marks a model the server has
 * not keyed yet. SaveModel is the write path that the bulk and sync update methods all go through.
 */
using System.Collections.Generic;
using System.Linq;
using BelneLin.BL.Contracts;
using BelneLin.BL.Models;
using BelneLin.DL;
using BelneLin.Helpers;

namespace BelneLin.BL.Managers
{
    public class YMBaseModelManager<T> where T : YMModelBase, new()
    {
        public List<T> Models { get; set; }
        protected readonly bool SaveToDisk;

        public YMBaseModelManager(bool saveToDisk = false)
        {
            Models = new List<T>();
            SaveToDisk = saveToDisk;
        }

        void SaveModelToDisk(T modelToSave)
        {
            // Whatever SaveItem returns becomes ID, and SaveModel's lookup uses it whenever it is
            // positive.
            modelToSave.ID = YMDatabase.SaveItem(modelToSave);
        }

        // Updates the item if it exists or adds it to the list if it's new            
        protected void SaveModel(T modelToSave)
        {
            if (SaveToDisk)
            {
                SaveModelToDisk(modelToSave);
            }
            int modelIdx = -1;
            // Without disk, a model fresh from the server has ID 0 and is matched by RecNum: a
            // model with ID 0 and RecNum 57 replaces the entry with RecNum 57, or is appended if
            // there is none.
            modelIdx = modelToSave.ID > 0 ? Models.FindIndex(x => x.ID == modelToSave.ID) : Models.FindIndex(x => x.RecNum == modelToSave.RecNum);
            // Add if doesn't exist
            if (modelIdx < 0)
            {
                Models.Add(modelToSave);
                return;
            }

            // Update
            Models[modelIdx] = modelToSave;
        }

        protected void DeleteModel(T modelToDelete)
        {
            if (SaveToDisk && modelToDelete.ID > 0)
            {
                YMDatabase.DeleteItem(modelToDelete);
            }
            // List.Remove matches by Equals, so unless T overrides it, only this very instance is
            // removed.
            Models.Remove(modelToDelete);
        }

        public void SaveModels(IEnumerable<T> modelsToSave)
        {
            foreach (T curModel in modelsToSave)
            {
                SaveModel(curModel);
            }
        }

        public bool ModelsNeedingToSync()
        {
            // A model counts as pending if it is unsynced, was edited at or after the last sync,
            // or still lacks a server key.
            return Models.Any(x => (!x.Synced || x.LastModified >= Settings.LastSync || x.RecNum <= 0));
        }

        public SyncObj[] ModelsModifiedAfterSync()
        {
            // Limited to server-keyed models; each becomes a RecNum and LastModified pair.
            return Models.Where(x => x.RecNum > 0 && (x.LastModified >= Settings.LastSync || !x.Synced)).Select(x => new SyncObj { RecNum = x.RecNum, LastModified = x.LastModified }).ToArray();
        }

        public IEnumerable<T> UnSyncedModels()
        {
            return Models.Where(x => !x.Synced);
        }

        public IEnumerable<T> GetOfflineModels()
        {
            return Models.Where(x => x.RecNum <= 0);
        }

         /// <summary>
         /// Results follow the order of recNums, taking the first match per number; numbers with no
         /// match are skipped and repeated numbers repeat the model.
         /// </summary>
         public IEnumerable<T> GetModelsByRecNum(int[] recNums) {
            List<T> models = new List<T>();
            foreach (var recNum in recNums) {
                foreach (var model in Models) {
                    if (model.RecNum == recNum) {
                        models.Add(model);
                        break;
                    }
                }
            }
            return models;
        }

        public void SaveSyncModels(T[] modelsToSave)
        {
            foreach (var model in modelsToSave)
            {
                // Copying the existing ID makes SaveModel replace that entry instead of adding a
                // second one; SingleOrDefault throws if two local models share the RecNum.
                var existing = Models.SingleOrDefault(x => x.RecNum == model.RecNum);
                if (existing != null)
                    model.ID = existing.ID;
                SaveModel(model);
            }
        }

        public void UpdateSyncStatus(int[] recNums)
        {
            foreach (var recNum in recNums)
            {
                foreach (var curModel in Models.Where(curModel => curModel.RecNum == recNum))
                {
                    curModel.Synced = true;
                    SaveModel(curModel);
                    break;
                }
            }
        }

        public void UpdateInsertedOfflineModels(IEnumerable<KeyValuePair<int, int>> insertedRecords)
        {
            foreach (KeyValuePair<int, int> insertedRecord in insertedRecords)
            {
                // Key is the local ID of the offline record and Value the RecNum the server
                // assigned to it; IDs not found locally are ignored.
                var modelWithOfflineRecNum = Models.SingleOrDefault(x => x.ID == insertedRecord.Key);
                if(modelWithOfflineRecNum != null)
                {
                    modelWithOfflineRecNum.RecNum = insertedRecord.Value;
                    modelWithOfflineRecNum.Synced = true;
                    SaveModel(modelWithOfflineRecNum);
                }
            }
        }

        public void DeleteModelsByRecNum(int[] recordsToDelete)
        {

            // The query is lazy, so each RecNum is looked up just before its model is deleted;
            // RecNums with no local model yield null and are filtered out.
            var modelList = from recNum in recordsToDelete 
                            select Models.SingleOrDefault(x => x.RecNum == recNum);

            modelList = modelList.Where(model => model != null);

            foreach (var model in modelList)
            {
                DeleteModel(model);
            }
        }
    }
}
