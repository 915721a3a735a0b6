/*
 * Holds user fields as public settable properties, the shape PipeConvert.Deserialize fills by
 * property name.
 */
using System;

namespace MelnoVio.ViewModels
{
    public class User
    {
      
        public string Name { get; set; }
        public string Id { get; set; }
        public string Code { get; set; }
        public DateTime Expire { get; set; }
        public string Phone { get; set; }
        public string PictureFile { get; set; }
    }
}
