CXXFLAGS = -shared -fPIC -Istubs -Wno-deprecated-declarations

all: bin/PostInstall.exe bin/libshell32.so bin/libPostInstall2.so

bin/PostInstall.exe: src/Form1.cs
	mkdir -p bin
	mcs -sdk:4.8 -target:winexe -r:System.Windows.Forms.dll -out:$@ $<

bin/libshell32.so: stubs/shell32.cpp stubs/*.h
	mkdir -p bin
	g++ $(CXXFLAGS) -o $@ $<

bin/libPostInstall2.so: src/PostInstall2.cpp stubs/*.h bin/libshell32.so
	g++ $(CXXFLAGS) -o $@ $< -Lbin -lshell32 -Wl,-rpath,'$$ORIGIN'

test: all
	bash tests/run.sh

.PHONY: all test
