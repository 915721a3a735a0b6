using System;

namespace MelnoVio.ViewModels
{
    public class User
    {
      
        public string Name { get; set; }
        public string Id { get; set; }
        public string Code { get; set; }
        public DateTime Expire { get; set; }
        /// <summary>
        /// Filled from reply text by Convert.ChangeType, so the value must parse as a number.
        /// </summary>
        public float Phone { get; set; }
        public string PictureFile { get; set; }
    }
}
