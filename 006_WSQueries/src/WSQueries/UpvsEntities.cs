/*
 * Entity classes whose properties map onto database columns, linked by virtual navigation
 * properties: Identity to its Outbox and Message rows, Message to its MessageParts, and Outbox to
 * its Status and OutboxAttachments. Each class that owns a collection fills it with an empty
 * HashSet in its constructor, so related items can be added to a new instance without a null
 * check. The classes are partial, so more members may be declared in other files.
 */
namespace ZenmeNex.UpvsDb
{
    using System;
    using System.Collections.Generic;
    
    public partial class C__RefactorLog
    {
        public System.Guid OperationKey { get; set; }
    }
    
    public partial class Identity
    {
        public Identity()
        {
            // Both collections start empty rather than null, as every collection navigation in
            // these classes does.
            this.Outboxes = new HashSet<Outbox>();
            this.Messages = new HashSet<Message>();
        }
    
        public int Id { get; set; }
        public string IdentityId { get; set; }
        public string Url { get; set; }
        public string DisplayName { get; set; }
        public short IdentityType { get; set; }
        /// <summary>
        /// Nullable, so a row may leave delivery permission unset as well as true or false.
        /// </summary>
        public Nullable<bool> AllowDeliver { get; set; }
        public virtual ICollection<Outbox> Outboxes { get; set; }
        public virtual ICollection<Message> Messages { get; set; }
    }
    
    public partial class Message
    {
        public Message()
        {
            this.MessageParts = new HashSet<MessagePart>();
        }
    
        public int Id { get; set; }
        /// <summary>
        /// Integer key kept beside the Identity navigation below.
        /// </summary>
        public int SenderId { get; set; }
        public System.Guid MessageId { get; set; }
        public long IdMessage { get; set; }
        public string Class { get; set; }
        public string Body { get; set; }
        public Nullable<System.Guid> CorrelationId { get; set; }
        public string SkTalk { get; set; }
        public string Title { get; set; }
        public Nullable<System.DateTime> Delivered { get; set; }
        public Nullable<System.DateTime> Downloaded { get; set; }
        public Nullable<System.DateTime> Changed { get; set; }
        public Nullable<System.Guid> ReferenceId { get; set; }
    
        public virtual Identity Identity { get; set; }
        public virtual ICollection<MessagePart> MessageParts { get; set; }
    }
    
    public partial class MessagePart
    {
        public int Id { get; set; }
        /// <summary>
        /// An int that pairs with the Message navigation and matches Message.Id, unlike the Guid
        /// named MessageId on Message itself.
        /// </summary>
        public int MessageId { get; set; }
        public string Class { get; set; }
        public string Data { get; set; }
        public string Description { get; set; }
        public string MimeType { get; set; }
        public string Name { get; set; }
        public string PartId { get; set; }
    
        public virtual Message Message { get; set; }
    }
    
    public partial class Outbox
    {
        public Outbox()
        {
            this.OutboxAttachments = new HashSet<OutboxAttachment>();
        }
    
        public int Id { get; set; }
        public int RecipientId { get; set; }
        public string Class { get; set; }
        public System.Guid MessageId { get; set; }
        /// <summary>
        /// Spelled as it stands and, unlike Message.CorrelationId, not nullable.
        /// </summary>
        public System.Guid CorelationId { get; set; }
        public Nullable<System.Guid> ReferenceId { get; set; }
        public string PospID { get; set; }
        public string PospVersion { get; set; }
        public string Body { get; set; }
        public string SkTalk { get; set; }
        public System.DateTime Created { get; set; }
        public Nullable<System.DateTime> Changed { get; set; }
        /// <summary>
        /// Declared short to match Status.Id.
        /// </summary>
        public short StatusId { get; set; }
        public string MessageType { get; set; }
        public string MessageSubject { get; set; }
    
        public virtual Identity Identity { get; set; }
        public virtual Status Status { get; set; }
        public virtual ICollection<OutboxAttachment> OutboxAttachments { get; set; }
    }
    
    public partial class OutboxAttachment
    {
        public int Id { get; set; }
        public int OutboxId { get; set; }
        /// <summary>
        /// Raw bytes, whereas MessagePart.Data holds a string.
        /// </summary>
        public byte[] Data { get; set; }
        public string Name { get; set; }
        public string Class { get; set; }
        public bool IsSigned { get; set; }
        public string MimeType { get; set; }
    
        public virtual Outbox Outbox { get; set; }
    }
    
    public partial class Status
    {
        public Status()
        {
            this.Outboxes = new HashSet<Outbox>();
        }
    
        public short Id { get; set; }
        public string Name { get; set; }
    
        public virtual ICollection<Outbox> Outboxes { get; set; }
    }
}
