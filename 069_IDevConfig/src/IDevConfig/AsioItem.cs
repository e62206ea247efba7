namespace IDevConfig {
  /// <summary>
  /// Mutable pair of numeric id and name; both can be reassigned after construction, with no null
  /// or range checks.
  /// </summary>
  public class AsioItem {
     
     private int id;
     private string name;
     
     public AsioItem (int itemId, string itemName){
       id = itemId;
       name = itemName;
     }
     
     // Property to access and modify the id
     public int Id {
         get { return id; }
         set { id = value; }
     }

     // Property to access and modify the name
     public string Name {
         get { return name; }
         set { name = value; }
     }
  }

}
