/*
 * Entity Framework context opened through the connection string named UpvsEntities, with one set
 * per mapped table or view and a wrapper for the IdentityExists database function.
 */
namespace ZenmeNex.UpvsDb
{
    using System;
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    using System.Data.Entity.Core.Objects;
    
    public partial class UpvsEntities : DbContext
    {
        public UpvsEntities()
            : base("name=UpvsEntities")
        {
        }
    
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Reached only if Entity Framework tries to build the model by Code First conventions,
            // so the named connection string has to carry the mapping metadata.
            throw new UnintentionalCodeFirstException();
        }
    
        public virtual DbSet<MessagePart> MessageParts { get; set; }
        public virtual DbSet<Identity> Identities { get; set; }
        public virtual DbSet<VwMessage> VwMessages { get; set; }
        public virtual DbSet<Status> Status { get; set; }
        public virtual DbSet<Outbox> Outboxes { get; set; }
        public virtual DbSet<C__RefactorLog> C__RefactorLog { get; set; }
        public virtual DbSet<OutboxAttachment> OutboxAttachments { get; set; }
        public virtual DbSet<Message> Messages { get; set; }
    
        public virtual ObjectResult<Nullable<int>> IdentityExists(string identityId)
        {
            // A null id still yields a parameter typed as string, so the function receives a
            // database null instead of a missing argument.
            var identityIdParameter = identityId != null ?
                new ObjectParameter("identityId", identityId) :
                new ObjectParameter("identityId", typeof(string));
    
            // Runs the function import through the underlying ObjectContext; the returned result
            // can be enumerated only once.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<Nullable<int>>("IdentityExists", identityIdParameter);
        }
    }
}
