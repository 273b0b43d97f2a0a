/*
 * Stores material images in the in-memory work-parameter XML tree under
 * DataBase.WorkParameterDB.Materials.MaterialImages, keyed by image name. Writes create the
 * Materials and MaterialImages containers when they are missing, and a delete sets MaterialImages
 * to null once it becomes empty, so every read checks both containers for null first. Reads copy
 * Name and Base64Content into new MaterialImage objects rather than returning the XML nodes. Each
 * add or delete is followed by a call to the parameterless Save().
 */
using SylaNex.Base.WorkParameters.Model.Materials;
using System.Collections.Generic;
using System.Linq;

namespace SylaNex.Base.WorkParameters.DAO
{
    public class MaterialImageDAOXML : GenericXMLDAO<MaterialImage, string>, IMaterialImageDAO
    {
        /// <summary>
        /// Adds the image only when no stored image has the same Name. An existing entry with that
        /// name keeps its old Base64Content, and in that case the parameterless Save() is not
        /// called.
        /// </summary>
        public override void Save(MaterialImage item)
        {
            if (DataBase.WorkParameterDB.Materials == null)
            {
                DataBase.WorkParameterDB.Materials = new MaterialsXML();
            }

            if (DataBase.WorkParameterDB.Materials.MaterialImages == null)
            {
                DataBase.WorkParameterDB.Materials.MaterialImages = new MaterialsXML.MaterialImagesLocalType();
            }

            if (DataBase.WorkParameterDB.Materials.MaterialImages.MaterialImage.Where(matImage => matImage.Name.Equals(item.Name)).Count() <= 0)
            {
                var imageXML = new MaterialImageXML();
                imageXML.Name = item.Name;
                imageXML.Base64Content = item.Base64Content;
                DataBase.WorkParameterDB.Materials.MaterialImages.MaterialImage.Add(imageXML);
                Save();
            }
        }

        /// <summary>
        /// Saves items one at a time, so adding three new images makes three separate calls to the
        /// parameterless Save().
        /// </summary>
        public override void Save(IList<MaterialImage> items)
        {
            foreach (MaterialImage item in items)
            {
                Save(item);
            }
        }

        public override MaterialImage GetItem(string id)
        {
            MaterialImage retVal = null;
            if (DataBase.WorkParameterDB.Materials == null ||
                DataBase.WorkParameterDB.Materials.MaterialImages == null)
            {
                return retVal;
            }

            MaterialImageXML imageXML = DataBase.WorkParameterDB.Materials.MaterialImages.MaterialImage.
                Where(matImage => matImage.Name.Equals(id)).
                FirstOrDefault();

            if (imageXML != null)
            {
                retVal = new MaterialImage
                {
                    Name = imageXML.Name,
                    Base64Content = imageXML.Base64Content
                };
            }

            return retVal;
        }

        /// <summary>
        /// Removes the first image whose Name matches item.Name. A name that is not found is not an
        /// error, and Save() still runs.
        /// </summary>
        public override void DeleteItem(MaterialImage item)
        {
            if (DataBase.WorkParameterDB.Materials == null ||
                DataBase.WorkParameterDB.Materials.MaterialImages == null)
            {
                return;
            }

            MaterialImageXML imageXML = DataBase.WorkParameterDB.Materials.MaterialImages.MaterialImage.
                Where(matImage => matImage.Name.Equals(item.Name)).
                FirstOrDefault();

            if (imageXML != null)
            {
                DataBase.WorkParameterDB.Materials.MaterialImages.MaterialImage.Remove(imageXML);
            }

            // Setting the empty MaterialImages container to null makes GetItem and GetItems return
            // nothing through their null checks. The next Save(item) recreates the container.
            if (!DataBase.WorkParameterDB.Materials.MaterialImages.MaterialImage.Any())
            {
                DataBase.WorkParameterDB.Materials.MaterialImages = null;
            }

            Save();
        }

        /// <summary>
        /// Returns an empty list, never null, when either container is missing.
        /// </summary>
        public override IList<MaterialImage> GetItems()
        {
            IList<MaterialImage> imagesList = new List<MaterialImage>();

            if (DataBase.WorkParameterDB.Materials != null &&
                DataBase.WorkParameterDB.Materials.MaterialImages != null)
            {
                foreach (MaterialImageXML imageXML in DataBase.WorkParameterDB.Materials.MaterialImages.MaterialImage.Select(matImage => matImage))
                {
                    imagesList.Add(new MaterialImage
                    {
                        Name = imageXML.Name,
                        Base64Content = imageXML.Base64Content
                    });
                }
            }

            return imagesList;
        }
    }
}
