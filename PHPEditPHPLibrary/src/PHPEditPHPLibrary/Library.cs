using PHP.Core;

// Names the descriptor the PHP runtime creates when it loads this assembly as the "phpedit" library.
[assembly: PhpLibrary(typeof(PHPEditPHPLibrary.LibraryDescriptor), PHPEditPHPLibrary.LibraryDescriptor.ExtPHPEdit)]
