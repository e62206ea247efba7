/*
 * Reads and saves networks, users, API users and categories through a new Entity Framework context
 * per call, converting between entities and models with ModelMapper. The read methods load
 * untracked entities with their related rows eagerly included, then map them to models. Save works
 * the other way round: it maps models to entities and gives each entity the state its model
 * reports, so one SaveChanges writes only the changed rows.
 */
namespace MediaIntegration.BL
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Entity;
    using System.Linq;
    using System.Threading.Tasks;
    using DataModels;
    using Models;
    using Utils;

    public class ModelRepository
    {
        private readonly string _connectionString;

        public ModelRepository(string connection_string)
        {
            _connectionString = connection_string;
        }

        public async Task<List<Network>> GetExtendedNetworksAsync()
        {
            using (var context = new MediaIntegrationDbContext(_connectionString))
            {
                // AsNoTracking suits these reads, because the context is disposed before the
                // results are used and nothing is saved through it.
                var networks = await context.NETWORKS.AsNoTracking()
                    .Include(n => n.SCHEDULES)
                    .Include(n => n.mp_tariff_scales)
                    .ToListAsync();

                return networks.Select(x => ModelMapper.Map(x)).ToList();
            }
        }

        public async Task<List<User>> GetUsers()
        {
            using (var context = new MediaIntegrationDbContext(_connectionString))
            {
                var users = await context.USERS.AsNoTracking().ToListAsync();

                return users.Select(x => ModelMapper.Map(x)).ToList();
            }
        }

        public async Task<List<ApiUser>> GetExtendedApiUsersAsync()
        {
            using (var context = new MediaIntegrationDbContext(_connectionString))
            {
                var users = await context.ApiUsers.AsNoTracking()
                    .Include(u => u.covenantee)
                    .Include(u => u.ATTRIB_VALS)
                    .Include(u => u.ApiUserHooks)
                    .Include(u => u.ApiUser_Schedules.Select(us => us.SCHEDULES))
                    .Include(u => u.ApiUser_Schedules.Select(us => us.mp_tariff_scales))
                    .Include(u => u.ApiUser_AttribVals.Select(uc => uc.attribVals))
                    .Include(u => u.ApiUsers_PlayBlocks)
                    .Where(u => u.deleted == 0)
                    .ToListAsync();

                return users.Select(x => ModelMapper.Map(x)).ToList();
            }
        }

        /// <summary>
        /// All users in the batch are written by a single SaveChanges call at the end, so Entity
        /// Framework commits them together in one transaction.
        /// </summary>
        public void Save(IEnumerable<ApiUser> api_users)
        {
            using (var context = new MediaIntegrationDbContext(_connectionString))
            {
                foreach (var m_user in api_users)
                {
                    var entity = ModelMapper.Map(m_user);
                    var state = m_user.GetEntityState();

                    // A delete is stored as a soft delete: the row is updated with deleted set to
                    // 1 and is never removed.
                    if (state == EntityState.Deleted)
                    {
                        entity.deleted = 1;
                        state = EntityState.Modified;
                    }

                    // For an existing user, the covenantee is attached with its own model state,
                    // so an unchanged covenantee is not written.
                    if (state != EntityState.Added)
                    {
                        context.Entry(entity.covenantee).State = m_user.Covenantee.GetEntityState();
                    }

                    foreach (var m_us in m_user.ApiUserSchedules)
                    {
                        var us_entity = ModelMapper.Map(m_us);
                        var us_state = m_us.GetEntityState();

                        // New child rows are also added to the user's navigation collection, so
                        // Entity Framework links them to the parent user when it saves.
                        if (us_state == EntityState.Added)
                        {
                            entity.ApiUser_Schedules.Add(us_entity);
                        }

                        // For an added user the children are not given a state here, because
                        // adding the user below marks its whole graph as Added.
                        if (state != EntityState.Added)
                        {
                            context.Entry(us_entity).State = us_state;
                        }
                    }

                    foreach (var m_up in m_user.ApiUserPlayBlocks)
                    {
                        var up_entity = ModelMapper.Map(m_up);
                        var up_state = m_up.GetEntityState();

                        if (up_state == EntityState.Added)
                        {
                            entity.ApiUsers_PlayBlocks.Add(up_entity);
                        }

                        if (state != EntityState.Added)
                        {
                            context.Entry(up_entity).State = up_state;
                        }
                    }

                    foreach (var m_uc in m_user.ApiUserCategories)
                    {
                        var uc_entity = ModelMapper.Map(m_uc);
                        var uc_state = m_uc.GetEntityState();

                        if (uc_state == EntityState.Added)
                        {
                            entity.ApiUser_AttribVals.Add(uc_entity);
                        }

                        if (state != EntityState.Added)
                        {
                            context.Entry(uc_entity).State = uc_state;
                        }
                    }

                    // The order of these steps matters. Add marks the user and every reachable
                    // entity as Added, and only afterwards is the covenantee's state reset to its
                    // model state. This keeps an existing covenantee from being inserted again.
                    if (state == EntityState.Added)
                    {
                        context.ApiUsers.Add(entity);
                        if (entity.covenantee != null)
                        {
                            context.Entry(entity.covenantee).State = m_user.Covenantee.GetEntityState();
                        }
                    }
                    else
                    {
                        // An existing user gets the state its model reports; after the soft-delete
                        // change above, this is Modified for deletions.
                        context.Entry(entity).State = state;
                    }
                }
                context.SaveChanges();
            }
        }

        public PhCategory GetPhCategory(int attribute_id, Solrovan.MediaType type, string name)
        {
            using (var context = new MediaIntegrationDbContext(_connectionString))
            {
                // FirstOrDefault yields null when no row matches all three values, and that null
                // is passed straight to ModelMapper.Map.
                var entity = context.ATTRIB_VALS.FirstOrDefault(a => a.attr_id == attribute_id && a.Type == type && a.Name == name);
                return ModelMapper.Map(entity);
            }
        }
    }
}
