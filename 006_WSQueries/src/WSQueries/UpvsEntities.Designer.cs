namespace ZenmeNex.UpvsDb
{
    using System;
    
    public partial class VwMessage
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public string Class { get; set; }
        public Nullable<System.DateTime> Delivered { get; set; }
        public Nullable<System.DateTime> Downloaded { get; set; }
        public Nullable<System.DateTime> Changed { get; set; }
        public string DisplayName { get; set; }
    }
}
