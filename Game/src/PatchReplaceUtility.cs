/*
 * Holds a patch list as builds, each a build number with its added file names. log prints every
 * build number followed by its files; builds and each add_files must be non-null.
 */
using UnityEngine;

public class Builds
{
    public int buildnum;

    public string[] add_files;
}

public class PatchFileList
{
    public Builds[] builds;

    public void log()
    {

        for (int x = 0; x < builds.Length; x++)
        {
            Builds build = builds[x];
            Debug.Log("PatchFileList.log buildNum:" + build.buildnum);

            for (int j = 0; j < build.add_files.Length; j++)
            {
                Debug.Log("PatchFileList.log add_files:" + build.add_files[j]);
            }
      
        }
    }

}
