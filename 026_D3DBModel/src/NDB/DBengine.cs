/*
 * Reads and writes links between media rows, the link types they carry, and media file names. Most
 * of this uses hand-written SQL against the ph, ph_to_ph and ph_link_types tables, and two
 * filtered searches use LINQ through DBModelEntities. Every method opens its own connection from
 * the ConnectionString or EntityConnectionString kept by DBEngineBase, so that value must be set
 * first. Write methods run inside one transaction, reuse a single SqlCommand whose parameters
 * AddParamToCommand adds or overwrites per step, and roll back in finally unless the commit line
 * was reached. Links name their type by str_id, resolved to the numeric ph_link_types id when
 * writing.
 */
using D3Model;
using D3_DB_Model;
using NDBAPI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.EntityClient;
using System.Data.SqlClient;
using System.Linq.Expressions;

namespace NDB
{
    /// <summary>
    /// Implements media link and link type operations on top of the connection strings held by
    /// DBEngineBase; it keeps no state of its own.
    /// </summary>
    public class DBEngine : DBEngineBase, IMdbEngine, IMdbLinkTypeOperations
    {
     /// <summary>
     /// Returns the links stored for source_item, ordered by Order. Only the linked id, order and
     /// link type (its str_id) are copied; the joined name column is read but not used.
     /// </summary>
     public IDbLink[] GetLinkedMediaItems(IDbItem source_item)
     {
       List<IDbLink> arr = new List<IDbLink>();

       using (var con = new SqlConnection(ConnectionString))
       {
         try
         {
           con.Open();
           var cmd = con.CreateCommand();

           cmd.CommandText = "SELECT ph_link, link_type, [order], str_id, name " +
                             "FROM ph_to_ph, ph_link_types " +
                             "WHERE ph_id=@ph_id AND ph_to_ph.link_type=ph_link_types.id";

           AddParamToCommand(cmd, "@ph_id", (int)source_item.DbIdentity);

           using (SqlDataReader dr = cmd.ExecuteReader())
           {
             while (dr.Read())
             {
               DbLink rec = new DbLink();
               rec.LinkedItem.DbIdentity = Convert.ToUInt32(dr["ph_link"]);
               rec.Order = Convert.ToInt32(dr["order"]);
               // The link type's str_id, which UpdateLinkedMediaItems looks up by.
               rec.LinkType = Convert.ToString(dr["str_id"]);
               arr.Add(rec);
             }
           }
         }
         catch (System.Exception ex)
         {
           throw new Exception("GetLinkedMediaItems error", ex);
         }
       }

       // Sorts after the reader closes; for orders 3, 1, 2 the comparison yields 1, 2, 3.
       // List.Sort is not stable, so links sharing an Order may come back in any relative order.
       arr.Sort((x, y) => x.Order - y.Order);

       return arr.ToArray();
     }

     /// <summary>
     /// Deletes, in one transaction, the ph_to_ph row linking source_item to each of linked_items,
     /// looking each row up by its (ph_id, ph_link) pair and then deleting it by id.
     /// </summary>
     public void RemoveLinkedMediaItems(IDbItem source_item, IEnumerable<IDbItem> linked_items)
     {
       bool committed = false;

       using (var con = new SqlConnection(ConnectionString))
       {
         SqlTransaction transaction = null;

         try
         {
           con.Open();
           transaction = con.BeginTransaction();

           SqlCommand cmd = con.CreateCommand();
           cmd.Transaction = transaction;

           // @ph_id is the same for every item, so it is set once; @ph_link and @id are
           // overwritten on each pass.
           AddParamToCommand(cmd, "@ph_id", (int)source_item.DbIdentity);
           foreach (var linked_item in linked_items)
           {
             // The text is reset on every pass because the previous pass left the DELETE statement
             // in place.
             cmd.CommandText = "SELECT id FROM ph_to_ph WHERE ph_id=@ph_id" +
                               " AND ph_link=@ph_link";

             AddParamToCommand(cmd, "@ph_link", (int)linked_item.DbIdentity);

             object res_scalar = cmd.ExecuteScalar();
             if (res_scalar != null)
             {
               int id = Convert.ToInt32(res_scalar);
               cmd.CommandText = "DELETE FROM ph_to_ph WHERE id=@id";
               AddParamToCommand(cmd, "@id", id);
             }

             // When no row is found, CommandText is still the SELECT, so ExecuteNonQuery runs it
             // again and returns -1, not 0, and the item is passed over without an error. Only a
             // DELETE that removes nothing throws, which rolls back every deletion made so far.
             if (cmd.ExecuteNonQuery() == 0)
             {
               throw new Exception("delete error");
             }
           }

           committed = true;
           transaction.Commit();
         }
         catch (System.Exception ex)
         {
           // The finally block still runs before this wrapped exception leaves the method, so the
           // transaction is rolled back first.
           throw new Exception("RemoveLinkedMediaItems error", ex);
         }
         finally
         {
           if (committed == false && transaction != null)
           {
             transaction.Rollback();
           }
         }
       }
     }
        /// <summary>
        /// Counts ph_to_ph rows whose source is any of source_ids and whose target still exists in
        /// ph; a null or empty input returns 0 without querying. Failures here are not wrapped.
        /// </summary>
        public int GetCountRelatedMediaItems(IEnumerable<IDbItem> source_ids)
        {
            int CountRelatedMediaItems = 0;
            if ((source_ids == null) || (source_ids.Any() == false)) return CountRelatedMediaItems;

            using (SqlConnection SqlConnection = new SqlConnection(ConnectionString))
            {
                SqlConnection.Open();

                // Joins the unsigned ids into the IN list, so ids 5 and 7 give WHERE ph_id in
                // (5,7); the ids are written into the SQL text, not passed as parameters.
                string str_ids = string.Join(",", from i in source_ids select (i.DbIdentity));


                // The inner join drops links whose target row is missing from ph, and a target
                // linked from two sources is counted twice.
                using (SqlCommand SqlCommand = new SqlCommand(

              String.Format(@"SELECT COUNT(*)
                              FROM [ph_to_ph] AS pl 
                              INNER JOIN ph ON pl.ph_link = ph.id 
                              WHERE ph_id in ({0})", str_ids), SqlConnection))


                    CountRelatedMediaItems = (int)SqlCommand.ExecuteScalar();

            }


            return CountRelatedMediaItems;
        }

        /// <summary>
        /// Returns the targets of all links from source_ids, with their FileName as the location.
        /// The result is null, not an empty list, when the input is null or empty or when no row
        /// matches.
        /// </summary>
        public IEnumerable<IMediaItem> GetRelatedMediaItems(IEnumerable<IDbItem> source_ids)
        {
            List<IMediaItem> arrMedia = null;
            if ((source_ids == null) || (source_ids.Any() == false)) return arrMedia;
            using (var con = new SqlConnection(ConnectionString))
            {

                try
                {
                    con.Open();

                    string str_ids = string.Join(",", from i in source_ids select (i.DbIdentity));


                    // Ordering is by the link's order value across all sources together, so links
                    // from different sources interleave by that value.
                    using (SqlCommand sCmd = new SqlCommand(
                       String.Format(@"SELECT pl.[ph_link], ph.[FileName] 
                                                   FROM [ph_to_ph] AS pl 
                                                   INNER JOIN ph ON pl.ph_link = ph.id 
                                                   WHERE ph_id in ({0})
                                                   ORDER BY [pl].[order]", str_ids), con))
                    {
                        using (SqlDataReader dr = sCmd.ExecuteReader())
                            if (dr.HasRows)
                            {
                                arrMedia = new List<IMediaItem>();
                                while (dr.Read())
                                {
                                    MediaItem media = new MediaItem();
                                    // ph_link is read as a signed int and cast to uint; a NULL
                                    // FileName would make GetString throw, surfacing as the
                                    // wrapped error.
                                    media.DbItem.DbIdentity = (uint)dr.GetInt32(0);
                                    media.Location.LocationPath = dr.GetString(1);
                                    arrMedia.Add(media);
                                }
                            }
                    }


                }
                catch (System.Exception ex)
                {
                    throw new Exception("GetMediaItems error", ex);
                }
            }

            return arrMedia;
        }

        /// <summary>
        /// Loads id and file name for each ph row in mediaItemIDs. Ids with no row are simply
        /// absent, the query sets no order, and null is returned for null or empty input or no
        /// match. Errors pass through unwrapped.
        /// </summary>
        public IEnumerable<IMediaItem> GetMediaItems(int[] mediaItemIDs)
        {
            List<IMediaItem> arrMedia = null;
            if ((mediaItemIDs == null) || (mediaItemIDs.Any() == false)) return arrMedia;
            using (var con = new SqlConnection(ConnectionString))
            {
                con.Open();
                using (SqlCommand sCmd = new SqlCommand(
                   String.Format(@"SELECT ph.id, ph.filename FROM [ph] AS ph WHERE ph.id in ({0})",
                   string.Join(",", mediaItemIDs)
                   ), con))
                {
                    using (SqlDataReader dr = sCmd.ExecuteReader())
                        if (dr.HasRows)
                        {
                            arrMedia = new List<IMediaItem>();
                            while (dr.Read())
                            {
                                int id = dr.GetInt32(0);
                                string filename = dr.GetString(1);
                                arrMedia.Add(new MediaItem(id, filename));
                            }
                        }
                }

            }

            return arrMedia;
        }

        /// <summary>
        /// Adds a parameter the first time a name is used on a command and afterwards only replaces
        /// its value, so a reused command keeps one parameter per name. Parameters set for earlier
        /// statements stay attached.
        /// </summary>
        private void AddParamToCommand(SqlCommand command, string Name, Object Value)
        {
            if (command.Parameters.IndexOf(Name) < 0)
                command.Parameters.AddWithValue(Name, Value);
            else
                command.Parameters[Name].Value = Value;
        }

        /// <summary>
        /// Writes each link of source_item in one transaction. It resolves the link type's str_id
        /// to its ph_link_types id, then updates the order and type of an existing (ph_id, ph_link)
        /// row or inserts a new one. Links not named in linked_items are left as they are. For
        /// example, with an existing link 5→9, passing links to 9 and 11 updates the row for 9 and
        /// inserts one for 11.
        /// </summary>
        public void UpdateLinkedMediaItems(IDbItem source_item, IEnumerable<IDbLink> linked_items)
        {
            bool committed = false;
            using (var con = new SqlConnection(ConnectionString))
            {
                SqlTransaction transaction = null;

                try
                {
                    con.Open();
                    transaction = con.BeginTransaction();

                    SqlCommand cmd = con.CreateCommand();
                    cmd.Transaction = transaction;

                    foreach (var linked_item in linked_items)
                    {
                        // All four values are set before the lookups because the one command
                        // carries every parameter through the SELECT, UPDATE and INSERT
                        // statements.
                        AddParamToCommand(cmd, "@ph_id", (int)source_item.DbIdentity);
                        AddParamToCommand(cmd, "@ph_link", (int)linked_item.LinkedItem.DbIdentity);
                        AddParamToCommand(cmd, "@order", linked_item.Order);
                        AddParamToCommand(cmd, "@str_id", linked_item.LinkType);
                        cmd.CommandText = "SELECT id FROM ph_link_types WHERE str_id=@str_id";
                        object res_scalar = cmd.ExecuteScalar();
                        // An unknown str_id aborts the whole batch; the finally block rolls back
                        // every link already written.
                        if (res_scalar == null)
                        {
                            throw new Exception("Unknown link type");
                        }

                        int link_type_id = Convert.ToInt32(res_scalar);
                        AddParamToCommand(cmd, "@link_type", link_type_id);
                        cmd.CommandText = "SELECT id FROM ph_to_ph WHERE ph_id=@ph_id" +
                                          " AND ph_link=@ph_link";

                        res_scalar = cmd.ExecuteScalar();
                        if (res_scalar != null)
                        {
                            int id = Convert.ToInt32(res_scalar);
                            cmd.CommandText = "UPDATE ph_to_ph SET [order]=@order, [link_type]=@link_type" +
                                              " WHERE id=@id";
                            AddParamToCommand(cmd, "@id", id);
                        }
                        else
                        {
                            cmd.CommandText = "INSERT ph_to_ph(ph_id, ph_link, link_type, [order])" +
                                              " VALUES (@ph_id, @ph_link, @link_type, @order)";
                        }

                        cmd.ExecuteNonQuery();

                    }

                    committed = true;
                    transaction.Commit();
                }
                catch (System.Exception ex)
                {
                    throw new Exception("UpdateLinkedMediaItems error", ex);
                }
                finally
                {
                    if (committed == false && transaction != null)
                    {
                        transaction.Rollback();
                    }
                }
            }
        }

     /// <summary>
     /// Returns every link type row as a LinkTypeItem, in whatever order the database returns them,
     /// since the query has no ORDER BY.
     /// </summary>
     public ILinkTypeItem[] GetLinkTypeItems()
     {
       List<ILinkTypeItem> arr = new List<ILinkTypeItem>();

       using (var con = new SqlConnection(ConnectionString))
       {
         try
         {
           con.Open();

           var cmd = con.CreateCommand();

           cmd.CommandText = "SELECT id, str_id, name FROM [ph_link_types]";

           using (SqlDataReader dr = cmd.ExecuteReader())
           {
             while (dr.Read())
             {
               UInt32 id = Convert.ToUInt32(dr["id"]);
               string str_id = Convert.ToString(dr["str_id"]);
               string name = Convert.ToString(dr["name"]);

               LinkTypeItem rec = new LinkTypeItem(id, str_id, name);
               arr.Add(rec);
             }
           }
         }
         catch (System.Exception ex)
         {
           throw new Exception("GetMediaItems error", ex);
         }
       }

       return arr.ToArray();
     }

     /// <summary>
     /// Relies on GetLinkTypeItemID using 0 for not found, so a type row whose id were 0 would read
     /// as absent.
     /// </summary>
     public bool ExistLinkTypeItem(string str_id)
     {
       return (0 != GetLinkTypeItemID(str_id));
     }

     /// <summary>
     /// Looks up the numeric id of a link type by str_id; ExecuteScalar yields null when no row
     /// matches, which becomes 0.
     /// </summary>
     public uint GetLinkTypeItemID(string str_id)
     {
       using (var con = new SqlConnection(ConnectionString))
       {
         try
         {
           con.Open();

           var cmd = con.CreateCommand();

           cmd.CommandText = "SELECT id FROM [ph_link_types] WHERE str_id=@str_id";

           AddParamToCommand(cmd, "@str_id", str_id);

           object res_scalar = cmd.ExecuteScalar();

           return (res_scalar == null) ? 0 : Convert.ToUInt32(res_scalar);
         }
         catch (System.Exception ex)
         {
           throw new Exception("GetLinkTypeID error", ex);
         }
       }
     }

     /// <summary>
     /// Saves each link type in one transaction: a positive DbIdentity updates that row, which must
     /// change exactly one row, and 0 inserts a new one whose id is not written back to the item.
     /// The method returns only after a commit, so a completed call returns true and any failure
     /// surfaces as an exception.
     /// </summary>
     public bool UpdateLinkTypeItems(ILinkTypeItem[] linkTypeItems)
     {
       bool committed = false;

       using (var con = new SqlConnection(ConnectionString))
       {
         SqlTransaction transaction = null;

         try
         {
           con.Open();
           transaction = con.BeginTransaction();

           SqlCommand cmd = con.CreateCommand();
           cmd.Transaction = transaction;

           foreach (var linkType in linkTypeItems)
           {
             AddParamToCommand(cmd, "@id", (int)linkType.DbItem.DbIdentity);
             AddParamToCommand(cmd, "@str_id", linkType.Str_id);
             AddParamToCommand(cmd, "@name", linkType.Name);

             if (linkType.DbItem.DbIdentity > 0)
             {
               cmd.CommandText = "UPDATE ph_link_types SET [str_id]=@str_id," +
                                 " [name]=@name WHERE id=@id";
                   // A missing id makes the update change no rows, which throws and rolls back all
                   // earlier updates and inserts in the batch.
                   if (cmd.ExecuteNonQuery() != 1)
                   throw new Exception("Error after update");
             }
             else
             {
               cmd.CommandText = "INSERT ph_link_types(str_id, [name])" +
                                 " VALUES (@str_id, @name)";
                   if (cmd.ExecuteNonQuery() == 0)
                       throw new Exception("Error after insert");

             }
           }

           committed = true;
           transaction.Commit();
         }
         catch (System.Exception ex)
         {
           throw new Exception("UpdateLinkTypeItems error", ex);
         }
         finally
         {
           if (committed == false && transaction != null)
           {
             transaction.Rollback();
                }
             }
       }

         return committed;
     }

     /// <summary>
     /// Deletes each link type by id in one transaction; an id with no row throws and undoes every
     /// deletion in the batch. As with UpdateLinkTypeItems, a completed call always returns true.
     /// </summary>
     public bool RemoveLinkTypeItems(IDbItem[] items)
     {
         bool committed = false;

         using (var con = new SqlConnection(ConnectionString))
         {
             SqlTransaction transaction = null;

             try
             {
                 con.Open();
                 transaction = con.BeginTransaction();

                 SqlCommand cmd = con.CreateCommand();
                 cmd.Transaction = transaction;

                 foreach (var item in items)
                 {
                     cmd.CommandText = "DELETE FROM ph_link_types WHERE id=@id";
                     AddParamToCommand(cmd, "@id", (int)item.DbIdentity);
                     if (cmd.ExecuteNonQuery() == 0)
                     {
                         throw new Exception("delete error");
                     }

               }

               committed = true;
               transaction.Commit();
             }
             catch (System.Exception ex)
             {
               throw new Exception("RemoveLinkedMediaItems error", ex);
             }
             finally
             {
               if (committed == false && transaction != null)
               {
                       transaction.Rollback();
                   }
               }
         }

          return committed;
       }

        /// <summary>
        /// Returns ids of ph rows with Deleted equal to 0 that have an attribute value in
        /// CategoriesIDs and at least one ph_val_reflection row matching exp. The array Contains
        /// becomes an IN test, and AsQueryable lets the expression tree exp be used inside the
        /// translated query; an empty CategoriesIDs matches nothing. ToList runs the query before
        /// the using block disposes the context.
        /// </summary>
        public IEnumerable<int> GetReflectionFiltered_Items(int[] CategoriesIDs, Expression<Func<ph_val_reflection, bool>> exp)
        {
            using (D3_DB_Model.DBModelEntities Context = new D3_DB_Model.DBModelEntities(EntityConnectionString))
            return Context.PH.Where(ph => ph.Deleted == 0 &&
            ph.PH_TO_ATTRVALS.Any(pa => (CategoriesIDs).Contains(pa.attrval_id))
            && ph.ph_val_reflection.AsQueryable().Any(exp)).Select(ph => ph.id).ToList();
        }


        /// <summary>
        /// Returns the id of one non-deleted ph row meeting two conditions. It has an attribute
        /// value of attribute id 1 whose Name is in CategoriesNames. It also has some
        /// ph_val_reflection row other than a "DbReflection\\AudioCheckModifyFT" row whose
        /// val_int64 equals the row's ModifyFT. With no OrderBy, the database decides which match
        /// comes first, and 0 is returned when nothing matches.
        /// </summary>
        public int GetAudioCheckModifyFT_FirstItem(string[] CategoriesNames)
        {
            using (D3_DB_Model.DBModelEntities Context = new D3_DB_Model.DBModelEntities(EntityConnectionString))
                return Context.PH.Where(ph => ph.Deleted == 0 &&
                ph.PH_TO_ATTRVALS.Any(pa => pa.ATTRIB_VALS.attr_id == 1 && (CategoriesNames).Contains(pa.ATTRIB_VALS.Name)) && 
                ph.ph_val_reflection.Any(r => !(r.name == "DbReflection\\AudioCheckModifyFT" && r.val_int64 == r.PH.ModifyFT))
                ).Select(ph=> ph.id).FirstOrDefault();

 
        }
    }
}
