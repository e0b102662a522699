/*
 * Parses command-line arguments and may run one conversion without the user interface. The flags
 * -i, -o and -s each mark the next plain argument as the input, output or settings path, and -cl
 * is skipped. When both input and output are set, the picture is loaded, and a filter chain is
 * either loaded from the settings file or created empty. The picture is then attached to that
 * chain and saved to the output path. Finally the save object, chain and picture are released.
 */
using System.IO;
using pelvavio.Base;
using pelvavio.Interface;

namespace pelvavio.Controller
{
    /// <summary>
    /// Summary description for CommandLineParser.
    /// </summary>
    public static class CommandLineParser
    {
        /// <summary>
        /// FileInfo resolves a relative path against the current directory. If FileInfo rejects the
        /// string, the text is returned unchanged and the later load or save deals with it.
        /// </summary>
        private static string CompleteFileName(string fn)
        {
            try
            {
                FileInfo fileInfo = new FileInfo(fn);
                return(fileInfo.FullName);
            }
            catch {
            }
            return(fn);
        }
		public static bool ParseCommandLineArgs(string[] args)
		{
            bool	isInput		= false;
            bool	isOutput	= false;
            bool    useSettings = false;

            string  inputFile	= "";
            string  outputFile	= "";
            string  settingsFile= "";
            int i;
            // A set flag waits for the next non-flag argument, and repeating a flag overwrites the
            // earlier value. Pending flags are served in the order input, output, settings, so "-i
            // -o x" stores x as inputFile and leaves output pending. A plain argument with no
            // pending flag is ignored.
            for(i = 0; i < (args.Length); i++)
            {
                string arg = args[i];
                switch(arg)
                {
                    case "-cl":
                        // Command line call
                        continue;
                    case "-i":
                        // Source file (input)
                        isInput = true;
                        continue;
                    case "-o":
                        // Destination file (output)
                        isOutput = true;
                        continue;
                    case "-s":
                        // Settings (input)
                        useSettings = true;
                        continue;
                    // Inside the switch, continue moves on to the next argument, so only non-flag
                    // arguments reach the assignments below.
                    default:
                        break;
                }
                if(isInput)
                {
                    inputFile = arg;
                    isInput = false;
                }
                else if(isOutput)
                {
                    outputFile = arg;
                    isOutput = false;
                }
                else if(useSettings)
                {
                    settingsFile = arg;
                    useSettings = false;
                }
            }
            // Nothing is processed unless both input and output were given, yet the method still
            // returns true. Only a failed load or save returns false.
            bool succeeded = true;
            if((inputFile != "") && (outputFile != ""))
            {
                PoorMansProfiler profiler = new PoorMansProfiler();
                profiler.start();
                // These start as null outside the try so that the finally block can release
                // whatever was created before a failure.
                FilterChain filterChain = null;
                Picture picture = null;
                SavePicture savePicture = null;
                IPTC iptc = null;

                try
                {
                    picture = ApplicationManager.getInstance().getEngine().createPicture(CompleteFileName(inputFile));
                    // With a settings file, the created picture is attached to the loaded chain;
                    // IPTC data from the settings is discarded.
                    if(settingsFile != "")
                    {
                        ApplicationManager.getInstance().getEngine().loadPictureSettings(CompleteFileName(settingsFile),out filterChain,out iptc);
                        filterChain.setPicture(picture,true);
						if(iptc != null)
						{
							iptc.eraseIPTC();
						}
                    }
                    else
                    {
						filterChain = ApplicationManager.getInstance().getEngine().createFilterChain(false);
                        filterChain.setPicture(picture,true);
                    }
                    // Any failure while loading or saving is reported by the result alone.
                    savePicture = filterChain.createSavePicture(CompleteFileName(outputFile),false);
                    savePicture.save();
                }
                catch {
                    succeeded = false;
                }
                finally
                {
                    // Objects are released in reverse order of creation. Each one is null-checked
                    // because an exception may leave only some of them created.
                    if(savePicture != null)
                    {
                        savePicture.eraseSave();
                    }
                    if(filterChain != null)
                    {
                        filterChain.eraseFilterChain();
                    }
					if(picture != null)
					{
						picture.erase();
					}
                }
                profiler.stop();
            }
            return(succeeded);
        }
	}
}
